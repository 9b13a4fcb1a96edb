/*
 * Barrier holding a speed value; contact itself does nothing.
 */
using UnityEngine;

public class LevelSpeed : AbsBarrier
{
    public float speed;
    override protected void Collide(Collider other)
    {
    }
}

/*
 * Barrier marker whose contact handler does nothing.
 */
using UnityEngine;

public class LevelEnd : AbsBarrier
{
    override protected void Collide(Collider other)
	{ 

    }
}

/*
 * On contact, passes this object's color to the car when a game manager exists, then moves the
 * parent to GameConfig.MAX_POS either way.
 */
using UnityEngine;


namespace Barrier
{
public class Gas : AbsBarrier
{
    public ColorState color;

    override protected void Collide(Collider other)
    {
        if (Song.Unity.SingletonScript<Control.GameManager>.Instance)
        {
            Song.Unity.SingletonScript<Control.GameManager>.Instance.Car.OnCollideGas(color);
        }
        transform.parent.localPosition =  GameConfig.MAX_POS;
    }
}
}

/*
 * On contact, asks the game manager's car to switch to this barrier's ColorState, when a manager
 * exists.
 */
using UnityEngine;

public class BarrierChange : AbsBarrier
{
    public ColorState ColorState;
	static int lastBarrierID = -1;

    override protected void Collide(Collider other)
    {
        if (Song.Unity.SingletonScript<Control.GameManager>.Instance)
        {
            Song.Unity.SingletonScript<Control.GameManager>.Instance.Car.OnChangeColor(ColorState);
        }
    }
}

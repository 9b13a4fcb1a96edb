/*
 * On contact, tells the game manager's car it has reached the end point, when a manager exists.
 */
using UnityEngine;


namespace Barrier
{
public class EndPoint : AbsBarrier
{

    override protected void Collide(Collider other)
    {
        if (Song.Unity.SingletonScript<Control.GameManager>.Instance)
        {
            Song.Unity.SingletonScript<Control.GameManager>.Instance.Car.OnEndPoint();
        }
    }
}
}

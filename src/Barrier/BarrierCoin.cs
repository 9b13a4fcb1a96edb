/*
 * On contact, tells the game manager's car about the coin when a manager exists, then moves the
 * parent to GameConfig.MAX_POS regardless.
 */
using UnityEngine;

namespace Barrier
{
    public class BarrierCoin : AbsBarrier
    {
	

        override protected void Collide(Collider other)
        {
            if (Song.Unity.SingletonScript<Control.GameManager>.Instance)
            {
                Song.Unity.SingletonScript<Control.GameManager>.Instance.Car.OnCoin();
            }
            transform.parent.localPosition =  GameConfig.MAX_POS;
        }
    }
}

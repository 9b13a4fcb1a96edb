/*
 * On contact, reports a block collision to the game manager's car when a manager exists.
 */
using UnityEngine;
namespace Barrier
{
public class RoadBlock : AbsBarrier {
	override protected void Collide(Collider other)
	{
		if (Song.Unity.SingletonScript<Control.GameManager>.Instance)
        {
            Song.Unity.SingletonScript<Control.GameManager>.Instance.Car.OnCollideBlock();
        }
	}
}
}

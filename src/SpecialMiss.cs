/*
 * On contact, reports a miss with its color and avoidScore flag to the car when a manager exists;
 * Reset clears avoidScore.
 */
using UnityEngine;


public class SpecialMiss : AbsBarrier
{
    public ColorState color;
	public bool avoidScore = false;

    override protected void Collide(Collider other)
    {
        if (Song.Unity.SingletonScript<Control.GameManager>.Instance)
        {
            Song.Unity.SingletonScript<Control.GameManager>.Instance.Car.OnMiss(color, avoidScore);
        }
    }

	void Reset ()
	{
		avoidScore = false;
	}
}

/*
 * On contact, a bridge piece makes the car cross the bridge; any other piece gives the car a speed
 * boost from speedAdd, speedMax and speedDuration.
 */
using UnityEngine;

public class SpeedUp : AbsBarrier
{
    public bool isBridge;
    public float speedAdd;
    public float speedMax;
    public float speedDuration = 1;
    override protected void Collide(Collider other)
    {
        if (Song.Unity.SingletonScript<Control.GameManager>.Instance)
        {
            if (isBridge)
            {
                Song.Unity.SingletonScript<Control.GameManager>.Instance.Car.CrossBridge();
            }
            else
            {
                Song.Unity.SingletonScript<Control.GameManager>.Instance.Car.OnSpeedUp(speedAdd, speedMax, speedDuration);
            }
        }
    }

    /// <summary>
    /// Restores GameConfig's default boost values and turns bridge mode off, so a reused piece
    /// starts as a plain speed-up.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        speedAdd = GameConfig.SpeedUpAdd;
        speedMax = GameConfig.SpeedUpMax();
        speedDuration = GameConfig.SpeedUpDuration;
        isBridge = false;
    }
}

/*
 * Interval timer that adds elapsed time on each Update and returns true on the call where the
 * total reaches duration, then restarts from zero. When made one-shot, it fires once and stays
 * idle until Reset.
 */
using UnityEngine;

public class TimeAcc
{
    public float duration;
    public float acc;
    bool oneShot;
    public bool active;

    public TimeAcc(float duration, bool oneShot = false)
    {
        this.duration = duration;
        this.oneShot = oneShot;
        this.active = true;
        this.acc = 0;
    }

    public bool Update(float delta)
    {
        if (active)
        {
            acc += delta;
            if (acc >= duration)
            {
                // The overshoot is dropped rather than carried over; e.g. with duration 1 and
                // deltas 0.6 and 0.6, it fires at 1.2 and the extra 0.2 is lost.
                acc = 0;
                if (oneShot)
                {
                    // An inactive timer returns false on every call until Reset sets active again.
                    active = false;
                }
                return true;
            }
        }
        return false;
    }

    public bool Update()
    {
        return Update(Time.deltaTime);
    }

    public void Reset()
    {
        active = true;
        acc = 0;
    }

    public void Reset(float duration)
    {
        this.duration = duration;
        Reset();
    }
}

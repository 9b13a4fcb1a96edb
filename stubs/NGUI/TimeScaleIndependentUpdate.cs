// Stand-in for the community "TimeScaleIndependentUpdate" script (the base class of the game's
// TimeScaleIndependentAnimation): Update measures the frame's delta in unscaled time.
using UnityEngine;

public class TimeScaleIndependentUpdate : MonoBehaviour
{
    /// <summary>This frame's delta, not affected by Time.timeScale.</summary>
    protected float deltaTime;

    protected virtual void Update()
    {
        deltaTime = Time.unscaledDeltaTime;
    }
}

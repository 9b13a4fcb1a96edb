/*
 * Writes analytics events to the Unity log, one line per event. Each public method passes its own
 * fixed event name and its arguments to LogEvent as alternating key and value strings. LogEvent
 * pairs them up and formats the line.
 */
using jalriNor.Cs;
using UnityEngine;

/// <summary>
/// Analytics: each event is written to the log with its parameters.
/// </summary>
public class FlurryLogger : Singleton<FlurryLogger>
{
    /// <summary>
    /// Writes "Flurry eventName {key: value, ...}"; keyValues holds keys and values in turn.
    /// </summary>
    void LogEvent(string eventName, params string[] keyValues)
    {
        // Integer division gives one entry per key and value pair, so an unpaired trailing key is
        // left out: five strings give two pairs.
        var pairs = new string[keyValues.Length / 2];
        for (int i = 0; i < pairs.Length; i++)
        {
            // Pair i takes entries 2i and 2i+1, so for Revive_count, i = 1 yields "circle: "
            // followed by the circle argument.
            pairs[i] = keyValues[2 * i] + ": " + keyValues[2 * i + 1];
        }
        // The doubled braces print as literal braces, so ABTest("B") logs "Flurry ABTest {group:
        // B}".
        Debug.Log(string.Format("Flurry {0} {{{1}}}", eventName, string.Join(", ", pairs)));
    }

    public void ABTest(string group)
    {
        LogEvent("ABTest", "group", group);
    }

    public void AD_Interstitial(string state)
    {
        LogEvent("AD_Interstitial", "state", state);
    }

    public void AD_Video(string state)
    {
        LogEvent("AD_Video", "state", state);
    }

    public void Buttom(string name)
    {
        LogEvent("Buttom", "name", name);
    }

    public void Charge(string id)
    {
        LogEvent("Charge", "id", id);
    }

    public void Daily_Bonus(string id)
    {
        LogEvent("Daily_Bonus", "id", id);
    }

    public void Gold_Spent(string id)
    {
        LogEvent("Gold_Spent", "id", id);
    }

    public void Task_Claim(string task)
    {
        LogEvent("Task_Claim", "task", task);
    }

    /// <summary>
    /// One of two events, with Endless_fail, that send three pairs; they appear in the line in the
    /// order given here.
    /// </summary>
    public void Revive_count(string type, string circle, string score)
    {
        LogEvent("Revive_count", "type", type, "circle", circle, "score", score);
    }

    public void Endless_fail(string road, string circle, string distance)
    {
        LogEvent("Endless_fail", "road", road, "circle", circle, "distance", distance);
    }

    public void Firstday_Die(string road)
    {
        LogEvent("Firstday_Die", "road", road);
    }

    public void FirstDay_Endless_pass(string circle)
    {
        LogEvent("FirstDay_Endless_pass", "circle", circle);
    }

    public void FirstDay_Classic_pass(string count)
    {
        LogEvent("FirstDay_Classic_pass", "count", count);
    }

    public void Classic_enter(string level)
    {
        LogEvent("Classic_enter", "level", level);
    }

    public void Classic_first_enter(string level)
    {
        LogEvent("Classic_first_enter", "level", level);
    }

    public void Classic_first_pass(string level)
    {
        LogEvent("Classic_first_pass", "level", level);
    }

    public void Die_Grade(string grade)
    {
        LogEvent("Die_Grade", "grade", grade);
    }

    public void Pass_Grade(string grade)
    {
        LogEvent("Pass_Grade", "grade", grade);
    }
}

// Stand-in for NGUI's EventDelegate: a callback kept in a List<EventDelegate> (UIButton.onClick,
// UITweener.onFinished, ...); Execute runs a list, one-shot entries drop out after they ran.
// AddWithClear is the studio's own addition (static and as an extension on the list).
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;

    /// <summary>Removed from its list after it has run once.</summary>
    public bool oneShot;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public bool Execute()
    {
        if (mCallback == null)
        {
            return false;
        }
        mCallback();
        return true;
    }

    /// <summary>
    /// Runs the entries that are in the list now; an entry removed by an earlier callback is
    /// skipped, entries added while running wait for the next call.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate del in list.ToArray())
        {
            if (!list.Contains(del))
            {
                continue;
            }
            del.Execute();
            if (del.oneShot)
            {
                list.Remove(del);
            }
        }
    }

    /// <summary>Adds the callback unless the list has it already.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
    {
        foreach (EventDelegate del in list)
        {
            if (del.mCallback == callback)
            {
                return del;
            }
        }
        EventDelegate added = new EventDelegate(callback);
        added.oneShot = oneShot;
        list.Add(added);
        return added;
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        Add(list, callback);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        return list.RemoveAll(del => del.mCallback == callback) > 0;
    }

    /// <summary>Replaces whatever the list held with this one callback.</summary>
    public static void AddWithClear(List<EventDelegate> list, Callback callback)
    {
        Set(list, callback);
    }
}

public static class EventDelegateExtensions
{
    public static void AddWithClear(this List<EventDelegate> list, EventDelegate.Callback callback)
    {
        EventDelegate.AddWithClear(list, callback);
    }
}

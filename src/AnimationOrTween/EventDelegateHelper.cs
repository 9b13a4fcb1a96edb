using System.Collections.Generic;

namespace AnimationOrTween
{
    /// <summary>
    /// Adds and removes a callback on an NGUI event list; called statically or as an extension.
    /// </summary>
    public static class EventDelegateHelper
    {
        public static void DelegateAdd(this List<EventDelegate> list, EventDelegate.Callback callback, bool oneShot = false)
        {
            EventDelegate.Add(list, callback, oneShot);
        }

        public static void DelegateRemove(this List<EventDelegate> list, EventDelegate.Callback callback)
        {
            EventDelegate.Remove(list, callback);
        }
    }
}

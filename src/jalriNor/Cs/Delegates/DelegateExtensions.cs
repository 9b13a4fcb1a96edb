/*
 * Reads and removes handlers stored in an object's non-public Events property, an EventHandlerList
 * of the kind System.ComponentModel uses. eventName names the static non-public field that holds
 * the event's key, not the event itself. RemoveEvent first takes the handler snapshot from
 * GetObjectEventList, then removes each handler under that same key. Both methods return quietly
 * when the object, property, key field or handlers are missing.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using jalriNor.Devs;

namespace jalriNor.Cs.Delegates
{
    public class DelegateExtensions
    {
        /// <summary>
        /// 移除一个对象的事件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="eventName"></param>
        public static void RemoveEvent<T>(T t, string eventName)
        {
            if (t == null)
            {
                return;
            }

            Delegate[] dls = GetObjectEventList(t, eventName);

            if (dls == null)
            {
                return;
            }

            // eventName names the static key field, as in GetObjectEventList; the handlers are
            // removed from the Events list under that key, as the event's remove accessor does.
            EventHandlerList list = (EventHandlerList)t.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(t, null);
            // The key field is looked up on typeof(T), so T must be the type that declares it; for
            // a static field the instance passed to GetValue is ignored.
            object key = typeof(T).GetField(eventName, BindingFlags.Static | BindingFlags.NonPublic).GetValue(t);
            foreach (var item in dls)
            {
                // The handler array is a snapshot, so removing each entry from the live list while
                // looping over it is safe.
                list.RemoveHandler(key, item);
            }
        }

        /// <summary>
        /// 获取一个对象的所有事件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="eventName"></param>
        /// <returns></returns>
        public static Delegate[] GetObjectEventList<T>(T t, string eventName)
        {
            PropertyInfo pi = t.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance);
            if (pi != null)
            {
                object oEventHandlerList = pi.GetValue(t, null);
                if (oEventHandlerList != null && oEventHandlerList is EventHandlerList)
                {
                    EventHandlerList eventHandlerList = (EventHandlerList)oEventHandlerList;
                    FieldInfo fi = typeof(T).GetField(eventName, BindingFlags.Static | BindingFlags.NonPublic);
                    if (fi == null)
                    {
                        return null;
                    }

                    // The list's indexer returns the combined delegate for the key, or null when
                    // no handler was added.
                    Delegate dg = eventHandlerList[fi.GetValue(t)];
                    if (dg == null)
                    {
                        return null;
                    }
                    // GetInvocationList splits the combined delegate into its single handlers in
                    // the order they were added.
                    return dg.GetInvocationList();
                }
            }
            return null;
        }
    }
}

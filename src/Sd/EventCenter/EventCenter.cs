using System;
using System.Collections.Generic;

namespace Sd.EventCenter
{
    public enum EventType
    {
        Bridges,
        Grade_Win,
    }

    /// <summary>
    /// Broadcasts an event to every listener added for it; listeners stay until the program ends.
    /// </summary>
    public static class EventCenter
    {
        static Dictionary<EventType, Action> listeners = new Dictionary<EventType, Action>();

        public static void AddListener(EventType eventType, Action listener)
        {
            Action current;
            listeners.TryGetValue(eventType, out current);
            listeners[eventType] = current + listener;
        }

        public static void Broadcast(EventType eventType)
        {
            Action listener;
            if (listeners.TryGetValue(eventType, out listener) && listener != null)
            {
                listener();
            }
        }
    }
}

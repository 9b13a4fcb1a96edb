/*
 * Singleton that owns a default TimeEventManager plus managers keyed by type name. Call creates a
 * keyed manager on first use, but Update ticks only managers registered through Active, followed
 * by the default manager. After each tick it records the hash codes of the default manager's
 * remaining events in defaultHash.
 */
using System;
using System.Collections.Generic;
using Song.Unity;

namespace Util
{
    public class TimeHandler : SingletonScript<TimeHandler>
    {
        TimeEventManager defaultManager;
        Dictionary<string, TimeEventManager> timeEventManagers = new Dictionary<string, TimeEventManager>();
        List<TimeEventManager> activeEventManagers = new List<TimeEventManager>();

        public List<int> defaultHash = new List<int>();

        public TimeEventManager Default
        {
            get
            {
                // The default manager is created on first access and reused afterwards.
                if (this.defaultManager == null)
                    defaultManager = new TimeEventManager();
                return this.defaultManager;
            }
        }

        public void Update()
        {
            for (int i = 0; i < activeEventManagers.Count; i++)
            {
                activeEventManagers[i].Update();
            }
            this.Default.Update();

            // Rebuilt after the default manager's tick, so it lists the events that survived this
            // frame plus those just moved in from pending.
            this.defaultHash.Clear();
            for (int i = 0; i < this.Default.eventQue.Count; i++)
            {
                var eve = this.Default.eventQue[i];
                this.defaultHash.Add(eve.GetHashCode());
            }
        }

        public TimeEventManager Call(Type type)
        {
            TimeEventManager ret;
            // The key is the type's ToString text, and a manager is created and stored when the
            // key is missing, so Call never returns null.
            this.timeEventManagers.TryGetValue(type.ToString(), out ret);
            if (ret == null)
            {
                ret = new TimeEventManager();
                this.timeEventManagers.Add(type.ToString(), ret);
            }
            return ret;
        }

        public TimeEventManager Call<T>()
        {
            return this.Call(typeof(T));
        }

        public void Active(Type type, bool clear = true)
        {
            TimeEventManager ret = this.Call(type);
            // By default any events scheduled on this manager before activation are discarded.
            if (clear)
                ret.Clear();
            // The Contains check keeps a manager from being ticked twice per frame when Active is
            // called again.
            if (!this.activeEventManagers.Contains(ret))
                this.activeEventManagers.Add(ret);
        }

        public void UnActive(Type type)
        {
            // The manager's events are cleared and it stops being ticked, but it stays in the
            // dictionary, so a later Call or Active returns the same instance.
            TimeEventManager ret = this.Call(type);
            ret.Clear();
            this.activeEventManagers.Remove(ret);
        }
    }
}

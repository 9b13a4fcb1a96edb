/*
 * Singleton that hands out DeltaTime counters and adds Time.deltaTime to every one of them on each
 * Update. Counters are never removed from the list, so each one keeps accumulating until Begin
 * zeroes it.
 */
using System;
using System.Collections.Generic;
using Song.Unity;
using UnityEngine;

namespace player.Util.time
{
    public class DeltaTimeManager : SingletonScript<DeltaTimeManager>
    {
        public List<DeltaTime> list = new List<DeltaTime>();

        public DeltaTime Obtain()
        {
            var deltaTime = new DeltaTime();
            // Every counter obtained stays registered and updated for the manager's lifetime.
            list.Add(deltaTime);
            return deltaTime;
        }

        private void Update()
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Time.deltaTime follows the time scale, so counters stop advancing while it is 0.
                list[i].duration += Time.deltaTime;
            }
        }
    }

    [Serializable]
    public class DeltaTime
    {
        public float duration = 0;

        public void Begin()
        {
            duration = 0;
        }
    }
}

/*
 * Stopwatch on Time.realtimeSinceStartup, so the time scale does not affect it; it starts at
 * construction and restarts on Begin or Reset.
 */
using UnityEngine;

namespace Util
{
    public class RealTimeCounter
    {
        private float begin;

        public RealTimeCounter()
        {
            begin = Time.realtimeSinceStartup;
        }

        public void Begin()
        {
            begin = Time.realtimeSinceStartup;
        }

        public float Duration()
        {
            return Time.realtimeSinceStartup - begin;
        }

        public void Reset()
        {
            begin = Time.realtimeSinceStartup;
        }
    }
}

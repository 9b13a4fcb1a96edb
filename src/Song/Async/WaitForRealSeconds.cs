using System.Collections;
using UnityEngine;

namespace Song.Async
{
    /// <summary>
    /// Yield instruction that waits on real time, so it also ends while timeScale is 0.
    /// </summary>
    public class WaitForRealSeconds : IEnumerator
    {
        private float endTime;

        public WaitForRealSeconds(float seconds)
        {
            endTime = Time.realtimeSinceStartup + seconds;
        }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return Time.realtimeSinceStartup < endTime;
        }

        public void Reset()
        {
        }
    }
}

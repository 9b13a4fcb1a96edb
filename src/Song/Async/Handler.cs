using System;
using System.Collections;
using Song.Unity;
using UnityEngine;

namespace Song.Async
{
    /// <summary>
    /// Runs coroutines and delayed callbacks for code that is not a MonoBehaviour itself.
    /// </summary>
    public class Handler : SingletonScript<Handler>
    {
        public Coroutine StartCoroutineWrapper(IEnumerator routine)
        {
            return StartCoroutine(routine);
        }

        /// <summary>
        /// Calls callback once delay seconds of real time have passed, paused game or not.
        /// </summary>
        public void HandleDelay(Action<object> callback, float delay)
        {
            StartCoroutine(HandleDelayC(callback, delay));
        }

        IEnumerator HandleDelayC(Action<object> callback, float delay)
        {
            yield return new WaitForRealSeconds(delay);
            callback(null);
        }
    }
}

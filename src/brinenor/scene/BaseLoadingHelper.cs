/*
 * Singleton base that runs a queue of loading steps one after another and reports weighted
 * progress. Steps are added as callbacks, coroutines or IProcess objects; BeginProgress runs them
 * as a coroutine and then calls OnFinished, while PreLoad returns the same runner without that
 * final call. Each step's coroutine is driven by hand so its yields pass through to Unity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Song.Unity;
using Object = UnityEngine.Object;

namespace brinenor.scene {
    public abstract class BaseLoadingHelper<T> : SingletonScript<T> where T : SingletonScript<T> {

        int total;
        int loadedNum;
        float progress;
        public bool isLoadingFinished = false;

        public float Progress {
            get {
                return progress;
            }
        }

        private List<IProcess> processes = new List<IProcess> ();

        protected BaseLoadingHelper() {

        }

        public void AddProcess (EventDelegate.Callback callback) {
            processes.Add (new DelegateProcess (callback));
        }

        public void AddProcess (IProcess process) {
            processes.Add (process);
        }

        public void AddProcess (IEnumerator routine) {
            processes.Add (new CoroutineProcess (routine));
        }

        protected void BeginProgress () {
            StartCoroutine (ProcessC (OnFinished));
        }

        public class DelegateProcess : IProcess {
            private EventDelegate.Callback callback;
            private bool isFinished;

            public DelegateProcess (EventDelegate.Callback callback) {
                this.callback = callback;
            }

            /// <summary>
            /// The callback runs on the first MoveNext, so by the time the runner reads progress
            /// this step already reports 1.
            /// </summary>
            public IEnumerator Excec () {
                isFinished = false;
                callback ();
                isFinished = true;
                yield return null;
            }

            public float GetProgress () {
                return isFinished ? 1f : 0f;
            }

            public int GetWeight () {
                return 1;
            }
        }

        public virtual void OnFinished () {
            isLoadingFinished = true;
        }

        public virtual IEnumerator PreLoad () {
            // Without OnFinished, isLoadingFinished stays false when a caller drives this routine
            // itself.
            return ProcessC ();
        }

        IEnumerator ProcessC (Action onFinished = null) {
            // Resets the time scale so steps that wait on scaled time, such as WaitForSeconds, are
            // not stalled by an earlier pause.
            Time.timeScale = 1;
            int totWeight = 0;
            for (int i = 0; i < processes.Count; i++) {
                totWeight += processes[i].GetWeight ();
            }
            this.progress = 0f;
            this.total = totWeight;
            this.loadedNum = 0;
            for (int i = 0; i < processes.Count; i++) {
                IProcess process = processes[i];
                IEnumerator routine = process.Excec ();
                if (null != routine) {
                    while (routine.MoveNext ()) {
                        // Example: three steps of weight 1, during the second with its own
                        // progress still 0, gives (1 + 1*0)/3 = 0.33; Min caps the value at 1.
                        progress = Mathf.Min (1f, (loadedNum * 1f + process.GetWeight () * process.GetProgress ()) / total);
                        // Yielding the inner Current lets Unity honour a WWW or wait instruction
                        // returned by the step.
                        yield return routine.Current;
                    }
                    // Credited only after the step ends; a step whose Excec returns null adds
                    // nothing to loadedNum.
                    IncreaseProgress (process.GetWeight ());
                }
            }
            if (onFinished != null)
                onFinished ();
        }

        public void IncreaseProgress (int inc) {
            this.loadedNum += inc;
            this.progress = Mathf.Min (1f, loadedNum * 1f / total);
        }
    }

    public class CoroutineProcess : IProcess {
        private IEnumerator routine;

        private bool isFinished;

        public CoroutineProcess (IEnumerator routine) {
            this.routine = routine;
        }

        public IEnumerator Excec () {
            isFinished = false;
            if (routine != null) {
                while (routine.MoveNext ()) {
                    yield return routine.Current;
                }
            }
            // Set after the wrapped routine ends; the extra yield below gives the runner one frame
            // where this step reports 1.
            isFinished = true;
            yield return null;
        }

        public float GetProgress () {
            return isFinished?1:0;
        }

        public int GetWeight () {
            return 1;
        }
    }
}

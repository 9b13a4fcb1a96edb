/*
 * Frame-driven timed events and a manager that ticks them. Schedule calls put new events in a
 * pending list, and TimeEventManager.Update ticks the current events, keeps those still running,
 * then appends the pending ones. An event scheduled during a tick, including from inside a
 * callback, starts on the following Update. OnFrameTimeEvent reports its running total every frame
 * until cancelled, while TimeEvent runs a series of fixed-length steps with callbacks at the start
 * and end of each.
 */
using System;
using System.Collections.Generic;
using jalriNor.Unity;
using UnityEngine;

namespace Util
{
    /// <summary>
    /// IsHandled is always false, so the manager keeps this event until it is cancelled.
    /// </summary>
    public class OnFrameTimeEvent : ITimeEvent
    {
        private OnFrameUpdate onFrameUpdate;
        private float elapseTime;

        private bool isCancel = false;
        public OnFrameTimeEvent(OnFrameUpdate onFrameUpdate)
        {
            this.onFrameUpdate = onFrameUpdate;
            this.isCancel = false;

            this.elapseTime = 0;
            this.IsPause = false;
        }

        public bool IsCancel
        {
            get { return this.isCancel; }
        }

        public bool IsHandled
        {
            get { return false; }
        }

        public bool IsPause { get; private set; }

        public void Update()
        {
            // Paused frames and frames with zero deltaTime, such as when the time scale is 0, add
            // no time and invoke nothing.
            if (this.IsPause || this.IsCancel || this.IsHandled || Time.deltaTime == 0) return;

            this.elapseTime += Time.deltaTime;

            // The callback receives the total time since the event started, not the frame delta.
            onFrameUpdate?.Invoke(this.elapseTime);
        }

        public void Cancel()
        {
            isCancel = true;
        }

        public void Pause()
        {
            this.IsPause = true;
        }

        public void Resume()
        {
            this.IsPause = false;
        }

        public delegate void OnFrameUpdate(float accTime);
    }

    public class TimeEvent : ITimeEvent
    {
        private float eachDuration;
        private int callCount;
        private OnExcecute onEachStart;
        private OnExcecute onEachFinished;
        private Action onAllHandled;

        private float elapseTime;
        private int curSeq;

        private bool isCancel = false;

        public TimeEvent(float eachDuration, int callCount, OnExcecute onEachStart, OnExcecute onEachFinished, Action onAllHandled)
        {
            this.eachDuration = eachDuration;
            this.callCount = callCount;
            this.onEachStart = onEachStart;
            this.onEachFinished = onEachFinished;
            this.onAllHandled = onAllHandled;

            this.IsPause = false;

            this.CommonInit();
        }

        public bool IsCancel
        {
            get { return this.isCancel; }
        }

        public bool IsHandled
        {
            // A callCount of zero or less means the event is never handled, so its steps repeat
            // until it is cancelled.
            get { return this.callCount > 0 && this.curSeq >= this.callCount; }
        }

        public bool IsPause { get; private set; }

        private void CommonInit()
        {
            this.isCancel = false;
            this.IsPause = false;

            this.elapseTime = 0;
            this.curSeq = 0;
        }

        public void Update()
        {
            if (this.IsPause || this.IsCancel || this.IsHandled || Time.deltaTime == 0) return;

            // elapseTime is zero only at the start of a step, so onEachStart fires once per step;
            // e.g. duration 1, callCount 2 and 0.5 per frame gives start(0,2), finished(0,2),
            // start(1,2), finished(1,2), then onAllHandled on the fourth frame.
            if (this.elapseTime == 0)
            {
                onEachStart?.Invoke(this.curSeq, this.callCount);
            }

            this.elapseTime += Time.deltaTime;

            // At most one step finishes per Update, even when one frame's delta spans several
            // durations, and any overshoot is discarded because EachExecute resets elapseTime to
            // 0.
            if (this.elapseTime >= this.eachDuration)
            {
                this.EachExecute();
            }

            // This runs on the same Update that finishes the last step; later Updates return early
            // because IsHandled is then true, so it fires once.
            if (this.IsHandled)
                this.onAllHandled?.Invoke();
        }

        public void Cancel()
        {
            isCancel = true;
        }

        public void Pause()
        {
            IsPause = true;
        }

        public void Resume()
        {
            IsPause = false;
        }

        private void EachExecute()
        {
            if (isCancel)
            {
                return;
            }

            onEachFinished?.Invoke(this.curSeq, this.callCount);
            this.curSeq++;

            this.elapseTime = 0;
        }

        /// <summary>
        /// curTime is the zero-based index of the step and totTime is the configured callCount.
        /// </summary>
        public delegate void OnExcecute(int curTime, int totTime);
    }

    public class TimeEventManager
    {
        public List<ITimeEvent> eventQue = new List<ITimeEvent>();
        private List<ITimeEvent> addQue = new List<ITimeEvent>();
        private List<ITimeEvent> _backQue = new List<ITimeEvent>();
        /// <summary>
        /// Holds the event count as of the last Update, pending events included.
        /// </summary>
        public int queSize;

        public void Update()
        {
            // Cancelled events are skipped and dropped, and events that are handled after this
            // tick are dropped. Survivors keep their order, and pending events are appended after
            // them.
            this._backQue.Clear();
            for (int i = 0; i < eventQue.Count; i++)
            {
                var timer = eventQue[i];
                if (timer.IsCancel)
                {
                    continue;
                }
                timer.Update();
                if (!timer.IsHandled && !timer.IsCancel)
                {
                    _backQue.Add(timer);
                }
            }
            this.eventQue.Clear();
            this.eventQue.AddRange(this._backQue);
            this.eventQue.AddRange(this.addQue);
            this.addQue.Clear();
            this.queSize = this.eventQue.Count;
        }

        /// <summary>
        /// Drops running and pending events without cancelling them or invoking any callback.
        /// </summary>
        public void Clear()
        {
            this.addQue.Clear();
            this.eventQue.Clear();
            this._backQue.Clear();
        }

        public ITimeEvent Schedule(float eachDuration, int callCount,
                                            TimeEvent.OnExcecute onEachStart, TimeEvent.OnExcecute onEachFinished = null, Action onAllHandled = null)
        {
            ITimeEvent eve = new TimeEvent(eachDuration, callCount, onEachStart, onEachFinished, onAllHandled);
            this.addQue.Add(eve);
            return eve;
        }

        public ITimeEvent ScheduleOnFrameUpdate(OnFrameTimeEvent.OnFrameUpdate onFrameUpdate)
        {
            ITimeEvent eve = new OnFrameTimeEvent(onFrameUpdate);
            this.addQue.Add(eve);
            return eve;
        }

        public ITimeEvent ScheduleDelay(float delay, Action onHandled)
        {
            // A single step with only the completion callback, so onHandled fires once, on the
            // first Update where the delay has elapsed.
            ITimeEvent eve = new TimeEvent(delay, 1, null, null, onHandled);
            this.addQue.Add(eve);
            return eve;
        }
    }
}

// Stand-in for DOTween (DG.Tweening): a small working replacement. Tweens and sequences advance on
// scaled time, driven by one hidden MonoBehaviour on the "[DOTween]" object (DontDestroyOnLoad),
// made on first use and made again when it was destroyed. A tween starts on the next frame,
// takes its start value when it starts, and is killed when it completes.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void DOSetter<T>(T pNewValue);

    public enum Ease
    {
        Linear,
        OutQuad,
        OutBounce,
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return TweenManager.Add(new Sequence());
        }

        /// <summary>Tweens a value with no target from startValue to endValue, handing each step to setter.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return TweenManager.Add(new Tweener(null, duration, () => t => setter(startValue + (endValue - startValue) * t)));
        }
    }

    public abstract class Tween
    {
        internal bool active = true;
        internal bool isSequenced;
        internal int loops = 1;
        int completedLoops;
        float elapsed;

        internal abstract float Duration { get; }

        /// <summary>Applies the state at this time of the current loop.</summary>
        internal abstract void Goto(float time);

        /// <summary>Back to the start of a loop; the start values taken stay.</summary>
        internal virtual void Rewind()
        {
        }

        /// <summary>Advances a tween that runs on its own; false once it is done.</summary>
        internal bool Advance(float delta)
        {
            elapsed += delta;
            Goto(Math.Min(elapsed, Duration));
            while (active && elapsed >= Duration)
            {
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops)
                {
                    active = false;
                    break;
                }
                elapsed -= Duration;
                Rewind();
                Goto(Math.Min(elapsed, Duration));
                if (Duration <= 0f) break;
            }
            return active;
        }

        internal void DoKill(bool complete)
        {
            if (!active) return;
            if (complete) Goto(Duration);
            active = false;
        }
    }

    public class Tweener : Tween
    {
        internal Ease ease = Ease.OutQuad;
        readonly float duration;
        readonly Object target;
        readonly bool hasTarget;
        readonly Func<Action<float>> begin;
        Action<float> apply;

        /// <summary>begin reads the start value when the tween starts and gives the step for an eased 0..1.</summary>
        internal Tweener(Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            hasTarget = (object)target != null;
            this.duration = duration;
            this.begin = begin;
        }

        internal override float Duration
        {
            get { return duration; }
        }

        internal override void Goto(float time)
        {
            // A destroyed target is left alone, as DOTween's safe mode does.
            if (hasTarget && target == null) return;
            if (apply == null) apply = begin();
            apply(Evaluate(ease, duration > 0f ? time / duration : 1f));
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad:
                    return -t * (t - 2f);
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default:
                    return t;
            }
        }
    }

    /// <summary>Tweens, intervals and callbacks placed one after another on a timeline.</summary>
    public class Sequence : Tween
    {
        class Item
        {
            public float start;
            public Tween tween;
            public TweenCallback callback;
            public bool done;
        }

        readonly List<Item> items = new List<Item>();
        float duration;

        internal override float Duration
        {
            get { return duration; }
        }

        internal void AddTween(Tween tween)
        {
            tween.isSequenced = true;
            items.Add(new Item { start = duration, tween = tween });
            duration += tween.Duration;
        }

        internal void AddInterval(float interval)
        {
            duration += interval;
        }

        internal void AddCallback(TweenCallback callback)
        {
            items.Add(new Item { start = duration, callback = callback });
        }

        internal override void Goto(float time)
        {
            foreach (Item item in items.ToArray())
            {
                if (item.done || time < item.start) continue;
                if (item.callback != null)
                {
                    item.done = true;
                    item.callback();
                    if (!active) return;
                }
                else
                {
                    float end = item.start + item.tween.Duration;
                    item.tween.Goto(Math.Min(time, end) - item.start);
                    item.done = time >= end;
                }
            }
        }

        internal override void Rewind()
        {
            foreach (Item item in items)
            {
                item.done = false;
                if (item.tween != null) item.tween.Rewind();
            }
        }
    }

    /// <summary>The running tweens, advanced each frame by the "[DOTween]" object.</summary>
    static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        internal static T Add<T>(T tween) where T : Tween
        {
            if (driver == null)
            {
                // A destroyed driver means the world was reset: its tweens went with it.
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float delta)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.active && !tween.isSequenced) tween.Advance(delta);
            }
            tweens.RemoveAll(t => !t.active || t.isSequenced);
        }
    }

    class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            TweenManager.Update(Time.deltaTime);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.AddTween(t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.AddInterval(interval);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.AddCallback(callback);
            return s;
        }

        /// <summary>Plays the tween loops times over (-1: without end), each time from the start.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tweener
        {
            t.ease = ease;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween (a null tween is ignored); with complete it first jumps to its end.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null) t.DoKill(complete);
        }
    }
}

// Stand-in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions): the Transform,
// Camera, Material and AudioSource tweens the code calls, each a Tweener on the replacement in
// DOTween.cs. Each takes its start value when it starts.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut gives Make a begin function that reads the target's current value and returns
    /// a setter for progress t, and Make wraps it in a Tweener that it registers with TweenManager.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return t => target.localScale = from + (endValue - from) * t;
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return t => target.localPosition = from + (endValue - from) * t;
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return MoveAxis(target, 0, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return MoveAxis(target, 1, endValue, duration);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration)
        {
            return MoveAxis(target, 2, endValue, duration);
        }

        /// <summary>Moves one axis of localPosition, leaving the others to whoever else moves them.</summary>
        static Tweener MoveAxis(Transform target, int axis, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float from = target.localPosition[axis];
                return t =>
                {
                    Vector3 pos = target.localPosition;
                    pos[axis] = from + (endValue - from) * t;
                    target.localPosition = pos;
                };
            });
        }

        /// <summary>Turns localRotation to the euler angles by the shortest way.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                Quaternion from = target.localRotation;
                Quaternion to = Quaternion.Euler(endValue);
                return t => target.localRotation = Quaternion.SlerpUnclamped(from, to, t);
            });
        }

        /// <summary>Moves localPosition along the points at an even speed, starting where it is.</summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration)
        {
            return Make(target, duration, () =>
            {
                Vector3[] points = new Vector3[path.Length + 1];
                points[0] = target.localPosition;
                path.CopyTo(points, 1);
                float[] lengths = new float[path.Length];
                float total = 0f;
                for (int i = 0; i < path.Length; i++)
                {
                    total += Vector3.Distance(points[i], points[i + 1]);
                    lengths[i] = total;
                }
                return t =>
                {
                    if (lengths.Length == 0) return;
                    float along = total * t;
                    int i = 0;
                    while (i < lengths.Length - 1 && lengths[i] < along) i++;
                    float segStart = i == 0 ? 0f : lengths[i - 1];
                    float seg = lengths[i] - segStart;
                    float f = seg > 0f ? (along - segStart) / seg : 1f;
                    target.localPosition = points[i] + (points[i + 1] - points[i]) * f;
                };
            });
        }

        /// <summary>
        /// Shakes localPosition: vibrato random offsets a second, strength at the start and fading
        /// to nothing, so it ends where it began. randomness and snapping are not used.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping)
        {
            Tweener tween = Make(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                int count = Mathf.Max(1, (int)(vibrato * duration));
                Vector3[] offsets = new Vector3[count + 1];
                for (int i = 0; i < count; i++)
                {
                    Vector3 dir = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized;
                    offsets[i] = dir * strength * (1f - (float)i / count);
                }
                offsets[count] = Vector3.zero;
                return t =>
                {
                    float k = t * count;
                    int i = Mathf.Min((int)k, count - 1);
                    target.localPosition = from + offsets[i] + (offsets[i + 1] - offsets[i]) * (k - i);
                };
            });
            return tween.SetEase(Ease.Linear);
        }

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float from = target.fieldOfView;
                return t => target.fieldOfView = from + (endValue - from) * t;
            });
        }

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return Make(target, duration, () =>
            {
                float from = target.GetFloat(property);
                return t => target.SetFloat(property, from + (endValue - from) * t);
            });
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                float from = target.volume;
                return t => target.volume = from + (endValue - from) * t;
            });
        }

        static Tweener Make(Object target, float duration, System.Func<System.Action<float>> begin)
        {
            return TweenManager.Add(new Tweener(target, duration, begin));
        }
    }
}

// Stand-in for Dreamteck Splines (namespace Dreamteck.Splines): a working SplineComputer, a
// Catmull-Rom curve through its points (points in; positions, length and travel by distance out),
// with SplinePoint, SplineSample and SplinePositioner.Mode.
using System;
using UnityEngine;

namespace Dreamteck.Splines
{
    public struct SplinePoint
    {
        public Vector3 position;

        public SplinePoint(Vector3 position)
        {
            this.position = position;
        }
    }

    /// <summary>A point on the spline: world position and unit forward direction.</summary>
    public class SplineSample
    {
        public Vector3 position;
        public Vector3 forward;
    }

    public class SplinePositioner : MonoBehaviour
    {
        public enum Mode
        {
            Percent,
            Distance,
        }
    }

    /// <summary>
    /// An open spline through its points, given in world space or (Space.Local) in the object's
    /// own space, so the spline moves with it. Percent runs 0..1 with an equal share per segment;
    /// lengths are measured on ten samples per segment. With no points every position is the
    /// object's own.
    /// </summary>
    public class SplineComputer : MonoBehaviour
    {
        public enum Space
        {
            World,
            Local,
        }

        const int Samples = 10;

        public Space space = Space.World;

        SplinePoint[] points = new SplinePoint[0];

        public void SetPoints(SplinePoint[] points)
        {
            this.points = (SplinePoint[])points.Clone();
        }

        public Vector3 EvaluatePosition(double percent)
        {
            if (points.Length == 0) return transform.position;
            int segments = points.Length - 1;
            double p = Math.Max(0.0, Math.Min(1.0, percent)) * segments;
            int i = Math.Min((int)p, Math.Max(segments - 1, 0));
            float t = (float)(p - i);
            Vector3 p1 = points[i].position;
            Vector3 p2 = points[Math.Min(i + 1, segments)].position;
            // The ends are continued in a straight line for the missing neighbours.
            Vector3 p0 = i > 0 ? points[i - 1].position : 2f * p1 - p2;
            Vector3 p3 = i + 2 <= segments ? points[i + 2].position : 2f * p2 - p1;
            float t2 = t * t, t3 = t2 * t;
            Vector3 pos = 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
            return space == Space.Local ? transform.TransformPoint(pos) : pos;
        }

        public SplineSample Evaluate(double percent)
        {
            double step = 0.01 / Math.Max(points.Length - 1, 1);
            Vector3 forward = EvaluatePosition(Math.Min(1.0, percent + step)) - EvaluatePosition(Math.Max(0.0, percent - step));
            SplineSample sample = new SplineSample();
            sample.position = EvaluatePosition(percent);
            sample.forward = forward.sqrMagnitude > 0f ? forward.normalized : transform.forward;
            return sample;
        }

        public float CalculateLength(double from = 0.0, double to = 1.0)
        {
            int steps = Math.Max(1, (int)Math.Ceiling((to - from) * Math.Max(points.Length - 1, 1) * Samples));
            float length = 0f;
            Vector3 last = EvaluatePosition(from);
            for (int i = 1; i <= steps; i++)
            {
                Vector3 next = EvaluatePosition(from + (to - from) * i / steps);
                length += Vector3.Distance(last, next);
                last = next;
            }
            return length;
        }

        /// <summary>The percent reached by going distance forward along the spline from start; stops at the end.</summary>
        public double Travel(double start, float distance)
        {
            double step = 1.0 / (Math.Max(points.Length - 1, 1) * Samples);
            double percent = start;
            Vector3 last = EvaluatePosition(percent);
            float moved = 0f;
            while (moved < distance && percent < 1.0)
            {
                double next = Math.Min(1.0, percent + step);
                Vector3 pos = EvaluatePosition(next);
                float d = Vector3.Distance(last, pos);
                if (moved + d >= distance)
                {
                    return percent + (next - percent) * (d > 0f ? (distance - moved) / d : 1f);
                }
                moved += d;
                percent = next;
                last = pos;
            }
            return percent;
        }
    }
}

using UnityEngine;

namespace Dreamteck.Splines
{
    /// <summary>
    /// The game's spline user: InitSample measures the computer's spline once into points spaced
    /// SampleStep apart along it, kept in this object's local space, so followers and positioners
    /// look positions up by distance along the road, and the road may be moved afterwards.
    /// </summary>
    public class SimpleSplineUser : MonoBehaviour
    {
        const float SampleStep = 1f;

        public SplineComputer computer;

        Vector3[] samples = new Vector3[0];

        float roadDistance;

        public float RoadDistance
        {
            get { return roadDistance; }
        }

        public void InitSample()
        {
            roadDistance = computer.CalculateLength();
            samples = new Vector3[Mathf.CeilToInt(roadDistance / SampleStep) + 1];
            double percent = 0;
            for (int i = 0; i < samples.Length; ++i)
            {
                if (i > 0)
                {
                    percent = computer.Travel(percent, SampleStep);
                }
                samples[i] = transform.InverseTransformPoint(computer.EvaluatePosition(percent));
            }
        }

        /// <summary>
        /// World position at distance along the road; distances past either end give that end.
        /// </summary>
        public Vector3 GetPosition(float distance)
        {
            float d = Mathf.Clamp(distance / SampleStep, 0, samples.Length - 1);
            int i = (int)d;
            int j = Mathf.Min(i + 1, samples.Length - 1);
            return transform.TransformPoint(Vector3.Lerp(samples[i], samples[j], d - i));
        }

        /// <summary>
        /// World direction of the road at distance, taken from the sample segment there.
        /// </summary>
        public Vector3 GetDirection(float distance)
        {
            int i = Mathf.Clamp((int)(distance / SampleStep), 0, samples.Length - 2);
            return (transform.TransformPoint(samples[i + 1]) - transform.TransformPoint(samples[i])).normalized;
        }
    }
}

// Stand-in for UnityEngine.AnimationCurve and Keyframe (Unity engine): a real curve, Hermite between keys, clamped outside.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// No member here adds keys, so m_Keys stays empty and Evaluate returns 0 for every curve,
    /// unlike Unity's AnimationCurve, which takes keys through its constructor, keys and AddKey.
    /// </summary>
    public struct Keyframe
    {
        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> m_Keys = new List<Keyframe>();

        public float Evaluate(float time)
        {
            int n = m_Keys.Count;
            if (n == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
            int i = 1;
            while (m_Keys[i].time < time) i++;
            Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
            float dt = k1.time - k0.time;
            float s = (time - k0.time) / dt;
            float s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * dt * k0.outTangent
                + (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
        }
    }
}

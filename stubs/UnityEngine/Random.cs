// Stand-in for UnityEngine.Random (Unity engine): a seeded pseudo-random source.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static int s_Seed = Environment.TickCount;
        static System.Random s_Random = new System.Random(s_Seed);

        public static int seed
        {
            get { return s_Seed; }
            set { InitState(value); }
        }

        public static void InitState(int seed)
        {
            s_Seed = seed;
            s_Random = new System.Random(seed);
        }

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value { get { return (float)(s_Random.Next(0x1000001) / (double)0x1000000); } }

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }

        /// <summary>An int in [min, max); min when max &lt;= min.</summary>
        public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = value * 2f * Mathf.PI;
                float r = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r);
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f);
                float angle = value * 2f * Mathf.PI;
                float r = Mathf.Sqrt(1f - z * z);
                return new Vector3(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r, z);
            }
        }

        public static Vector3 insideUnitSphere { get { return onUnitSphere * Mathf.Pow(value, 1f / 3f); } }

        public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
    }
}

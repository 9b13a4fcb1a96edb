// Stand-in for UnityEngine.Random (Unity engine): a seeded pseudo-random source.
namespace UnityEngine
{
    public static class Random
    {
        static int s_Seed = System.Environment.TickCount;
        static System.Random s_Random = new System.Random(s_Seed);

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value { get { return (float)(s_Random.Next(0x1000001) / (double)0x1000000); } }

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }

        /// <summary>An int in [min, max); min when max &lt;= min.</summary>
        public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
    }
}

// Stand-in for UnityEngine.Time (Unity engine): a fixed step of 1/60 s per frame, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal const float step = 1f / 60f;

        public static float timeScale { get; set; } = 1f;

        public static float deltaTime
        {
            get { return step * timeScale; }
        }

        public static float unscaledDeltaTime
        {
            get { return step; }
        }

        /// <summary>Scaled time at the start of this frame.</summary>
        public static float time { get; internal set; }

        public static float unscaledTime { get; internal set; }

        /// <summary>The frames' unscaled time, so runs are repeatable.</summary>
        public static float realtimeSinceStartup
        {
            get { return unscaledTime; }
        }

        public static int frameCount { get; internal set; }
    }
}

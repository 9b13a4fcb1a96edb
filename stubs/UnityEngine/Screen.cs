// Stand-in for UnityEngine.Screen, SleepTimeout, SystemInfo and Handheld (Unity engine): a fixed 720x1280
// portrait phone screen and device values; setters keep what is set; vibration does nothing.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static int systemMemorySize { get { return 4096; } }
        public static bool supportsRenderTextures { get { return true; } }
        public static bool supportsImageEffects { get { return true; } }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }
}

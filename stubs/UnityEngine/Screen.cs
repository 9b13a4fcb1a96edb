// Stand-in for UnityEngine.Screen, SleepTimeout, ScreenOrientation, SystemInfo, Handheld and QualitySettings
// (Unity engine): a fixed 720x1280 portrait phone screen and device values; setters keep what is set.
namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
        Landscape = 3,
    }

    public static class Screen
    {
        public static int width { get; private set; } = 720;
        public static int height { get; private set; } = 1280;
        public static float dpi { get { return 320f; } }
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static int systemMemorySize { get { return 4096; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static int processorCount { get { return System.Environment.ProcessorCount; } }
        public static bool supportsRenderTextures { get { return true; } }
        public static bool supportsImageEffects { get { return true; } }
        public static bool supportsVibration { get { return false; } }
        public static string deviceModel { get { return "Headless"; } }
        public static string deviceName { get { return System.Environment.MachineName; } }
        public static string deviceUniqueIdentifier { get { return "00000000000000000000000000000000"; } }
        public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
        public static int antiAliasing { get; set; }
        public static int pixelLightCount { get; set; } = 1;
        public static float shadowDistance { get; set; } = 40f;

        public static int GetQualityLevel() { return 0; }
        public static void SetQualityLevel(int index) { }
    }
}

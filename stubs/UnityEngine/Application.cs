// Stand-in for UnityEngine.Application and RuntimePlatform (Unity engine): a Linux player,
// paths, the old scene loading API (LoadLevel, LoadLevelAsync, loadedLevelName) and Quit.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>The environment variable UNITY_PERSISTENT_DATA_PATH (default: PersistentData beside the build); created on use.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        public static string streamingAssetsPath
        {
            get { return dataPath + "/StreamingAssets"; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>Loads the scene at the end of the current frame (or the next one, outside a frame).</summary>
        public static void LoadLevel(string name)
        {
            UnityPlayer.pendingScene = name;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return new AsyncOperation(() => UnityPlayer.LoadScene(name));
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
        }
    }
}

namespace Song.Debug
{
    /// <summary>
    /// The Song libraries' log, written to the Unity console.
    /// </summary>
    public static class Debuger
    {
        public static void Log(object message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void LogWarning(object message)
        {
            UnityEngine.Debug.LogWarning(message);
        }

        public static void LogError(object message)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
}

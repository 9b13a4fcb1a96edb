namespace jalriNor.Devs
{
    /// <summary>
    /// D writes a debug line and E an error (a message or an exception) to the Unity console.
    /// </summary>
    public static class Logger
    {
        public static void D(string message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void E(object error)
        {
            UnityEngine.Debug.LogError(error);
        }
    }
}

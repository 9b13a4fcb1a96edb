namespace yX.Devs
{
    /// <summary>
    /// Debug log, written to the Unity console.
    /// </summary>
    public static class Logger
    {
        public static void D(string message)
        {
            UnityEngine.Debug.Log(message);
        }
    }
}

namespace jalriNor.Cs
{
    /// <summary>
    /// Plain C# singleton: the first read of Instance creates the one T.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }
                return _instance;
            }
        }
    }
}

// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass (Unity engine): the Java bridge exists but
// reaches no Java side; calls return default values. Application.platform is not Android, so the game does not call it.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}

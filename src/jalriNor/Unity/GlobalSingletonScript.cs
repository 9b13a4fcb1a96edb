using UnityEngine;

namespace jalriNor.Unity
{
    /// <summary>
    /// One instance per T that survives level loads. Instance finds the object named "_" plus the
    /// type name, or creates it; a later duplicate removes itself.
    /// </summary>
    public abstract class GlobalSingletonScript<T> : MonoBehaviour where T : GlobalSingletonScript<T>
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = GameObject.Find("_" + typeof(T).Name);
                    if (go == null)
                    {
                        go = new GameObject("_" + typeof(T).Name);
                    }
                    T script = go.GetComponent<T>();
                    if (script == null)
                    {
                        script = go.AddComponent<T>();
                    }
                    _instance = script;
                }
                return _instance;
            }
        }

        protected virtual void Awake()
        {
            if (_instance == null || _instance == this)
            {
                _instance = (T)this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(this);
            }
        }
    }
}

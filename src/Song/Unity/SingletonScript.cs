/*
 * Gives each subclass TInstance one shared component, held in a static field per closed generic
 * type. Instance finds or creates a GameObject named with an underscore plus the type name and
 * adds the component when it is missing. Awake registers the first live copy and removes later
 * duplicates.
 */
using Song.Debug;
using UnityEngine;
namespace Song.Unity
{
    public class SingletonScript<TInstance> : MonoBehaviour where TInstance: SingletonScript<TInstance> 
	{
        protected static TInstance _instance;
        public bool IsDontDestroy = false; //是否删除
        /// <summary>
        /// For a duplicate, true destroys its whole GameObject and false destroys only the
        /// component.
        /// </summary>
        public bool IsDestroyGameObject = false;  //如果重复
        public static TInstance Instance
        {
            get
            {
                // Unity's null check also treats a destroyed component as null, so a destroyed
                // singleton is looked up again.
                if (_instance == null)
                {
                    //没有加脚本的场景里面 GameObject名字一定不要改
                    GameObject singleton = GameObject.Find("_" + typeof(TInstance).Name);
                    if (singleton == null)
                    {
                        // These two types are never created here; with no existing GameObject,
                        // Instance returns null for them.
                        if(typeof(TInstance).Name.Equals("UnityHandler") || typeof(TInstance).Name.Equals("UIActionHandler"))
                        {
                            Debuger.Log("instance is null");
                            return null;
                        }
                        
                        singleton = new GameObject("_" + typeof(TInstance).Name);
                    }
                    TInstance script = singleton.GetComponent<TInstance>();
                    if (script == null)
                    {
                        // AddComponent runs Awake, which already sets _instance; the assignment
                        // below stores the same object.
                        script = singleton.AddComponent<TInstance>();
                    }
                    _instance = script;
                }
                return _instance;
            }
        }
        public virtual void Awake()
        {
            //初始化静态instanc 避免在Awake中获取值为null
            if (null == _instance || _instance == this)
            {
				_instance = this as TInstance;
            }
            else
            {
                UnityEngine.Debug.Log("duplate singleton: " + name);
                if (IsDestroyGameObject)
                    Destroy(gameObject);
                else
                    Destroy(this);
            }

            if (IsDontDestroy) { DontDestroyOnLoad(gameObject); }
        }
    }
}

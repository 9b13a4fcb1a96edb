/*
 * Owns the object pools and is reached through the singleton Instance. On first Awake it builds
 * one pool per entry of PreloadConfig.GetJsonData under a JsonPools node and one per prefab in
 * decorPrefabs under OtherPools, each keyed by object name. GetObj routes a name to its pool,
 * creates a one-object pool on request, or loads the object directly. ReleaseObj routes an object
 * back by its name or destroys it. LoadGo and LoadRes load prefabs through Resources.Load and keep
 * assets in resCache when asked; pools without a prefab call back into LoadGo for each copy.
 */
using System.Collections.Generic;
using UnityEngine;
using Song.Debug;
using System;
using System.Collections;
using yX.Devs;
namespace Song.Unity.GameObjects
{
    /// <summary>
    /// 对象池管理器
    /// </summary>
    public class ObjectPoolMgr : SingletonScript<ObjectPoolMgr>
    {
        /// <summary>
        /// Each prefab here gets a pool keyed by the prefab's name; they must be assigned before
        /// Awake, since the pools are built there.
        /// </summary>
        public List<GameObject> decorPrefabs = new List<GameObject>();
        /// <summary>
        /// Pools from the preload config; GetObj and ReleaseObj look here before otherPoolDic, so a
        /// name present in both resolves here.
        /// </summary>
        private Dictionary<string, ObjectPool> jsonPoolDic = new Dictionary<string, ObjectPool>();
        private Dictionary<string, ObjectPool> otherPoolDic = new Dictionary<string, ObjectPool>();
        private Transform otherPoolsTrans;
        /// <summary>
        /// Loaded assets keyed by resource path; only loads with isCache set are stored, and
        /// entries are not removed in this class.
        /// </summary>
        private Hashtable resCache = new Hashtable();
        private bool isInit;

        /// <summary>
        /// base.Awake registers this instance first, so pools built in Init that call
        /// Instance.LoadGo reach this same manager instead of creating another.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            Init();
        }
        public void Init()
        {
            // Init may also be called directly; the flag turns every later call into a no-op so
            // the pools are not built twice.
            if (isInit)
                return;
            isInit = true;
            LoadJson();
            // This must run before GetObj creates pools on demand, because it sets
            // otherPoolsTrans, the parent of those pools.
            InitOtherPools();
            //init position
            transform.localPosition = new Vector3(10000, 1000, 10000);
        }
        /// <summary>
        /// 加载JSON中的配置，并加载相应的对象池
        /// </summary>
        private void LoadJson()
        {
            // Each entry yields a pool whose copies are loaded from the entry's path and which
            // grows on demand.
            List<PreAlloc> jsonPrefabs = PreloadConfig.GetJsonData();

            //对象池父节点
            GameObject preObj = new GameObject("JsonPools");
            preObj.transform.parent = transform;
            //加载对象池
            GameObject poolObject;
            ObjectPool objectPool;
            for (int i = 0; i < jsonPrefabs.Count; i++)
            {
                string name = jsonPrefabs[i].name;
                poolObject = new GameObject(name + "Pool");
                objectPool = poolObject.AddComponent<ObjectPool>();
                poolObject.transform.parent = preObj.transform;
                objectPool.size = jsonPrefabs[i].preAllocSize;
                objectPool.goName = name;
                objectPool.path = jsonPrefabs[i].path;
                objectPool.isAuto = true;  //自动动态加载
                //尝试初始化
                try
                {
                    // A load that throws is only logged and the pool is still registered, so a
                    // later Obtain through GetObj tries loading again.
                    objectPool.InitPool();
                }
                catch (Exception)
                {
                    yX.Devs.Logger.D("ResourcesMgr init fail: " + jsonPrefabs[i].name);
                }
                // Dictionary.Add throws on a repeated key, so names in the config must be unique.
                jsonPoolDic.Add(name, objectPool);
            }
        }
        /// <summary>
        /// 初始化场景中添加的其他对象池对象
        /// </summary>
        private void InitOtherPools()
        {
            //otherPools父节点
            var go = new GameObject("OtherPools");
            otherPoolsTrans = go.transform;
            go.transform.parent = transform;
            for (int i = 0; i < decorPrefabs.Count; i++)
            {
                string name = decorPrefabs[i].name;
                GameObject poolObject = new GameObject(name + "Pool");
                ObjectPool objectPool = poolObject.AddComponent<ObjectPool>();
                poolObject.transform.parent = go.transform;
                // Prefab pools start with a single copy and grow on demand through isAuto.
                objectPool.size = 1;
                objectPool.goName = name;
                objectPool.goPrefab = decorPrefabs[i];
				objectPool.isAuto = true;
                objectPool.InitPool();
                // A prefab name that repeats, or that is already in otherPoolDic, makes Add throw.
                otherPoolDic.Add(name, objectPool);
            }
        }
		/// <summary>
		/// 删除指定对象池
		/// </summary>
        public void DestroyPool(string poolName)
        {
            // Destroying the pool's GameObject also destroys the idle copies parented under it;
            // objects already handed out are no longer its children and are left alive.
            if (jsonPoolDic.ContainsKey(poolName))
            {
                Destroy(jsonPoolDic[poolName].gameObject);
                jsonPoolDic.Remove(poolName);
            }
            else if (otherPoolDic.ContainsKey(poolName))
            {
                Destroy(otherPoolDic[poolName].gameObject);
                otherPoolDic.Remove(poolName);
            }
        }
        /// <summary>
        /// 获取对象
        /// </summary>
        public GameObject GetObj(string goName, string path = null, bool isPool = false)
        {
            // Lookup order is config pools, then prefab pools, then a new one-object pool when
            // isPool is set, and otherwise a one-off load.
            if (jsonPoolDic.ContainsKey(goName))
            {
                ObjectPool objPool = jsonPoolDic[goName];
                return objPool.Obtain();
            }
            else if (otherPoolDic.ContainsKey(goName))
            {
                ObjectPool objPool = otherPoolDic[goName];
                return objPool.Obtain();
            }
            //if 配置不允许动态加载 则动态创建一个load一次的池
            else if (isPool)
            {
                // Example: GetObj("X", path, true) with no pool for X builds an XPool under
                // OtherPools with size 1, loads one copy and returns it; later calls for X reuse
                // that pool.
                GameObject poolObject = new GameObject(goName + "Pool");
                ObjectPool objectPool = poolObject.AddComponent<ObjectPool>();
                poolObject.transform.parent = otherPoolsTrans;
                objectPool.size = 1;
                objectPool.goName = goName;
                objectPool.path = path;
                objectPool.isAuto = true;  //自动动态加载
                objectPool.InitPool();
                otherPoolDic.Add(goName, objectPool);
                return objectPool.Obtain();
            }
            else//直接加载
            {
                print("name:"+goName+ ", "+path);
                // Objects loaded directly skip the cache and keep the name Instantiate gives them,
                // so ReleaseObj destroys them unless that name matches a pool key.
                return LoadGo(path, false, goName);
            }
        }
        /// <summary>
        /// Routing is by go.name, which pools set to their key; an object with any other name is
        /// destroyed instead of pooled.
        /// </summary>
        public void ReleaseObj(GameObject go)
        {
            if (go == null)
                return;
            go.SetActiveRecursively(true);
            if (jsonPoolDic.ContainsKey(go.name))
            {
                ObjectPool objPool = jsonPoolDic[go.name];
                objPool.Release(go);
            }
            else if (otherPoolDic.ContainsKey(go.name))
            {
                ObjectPool objPool = otherPoolDic[go.name];
                objPool.Release(go);
            }
            else
            {
                Destroy(go);
            }
        }
        /// <summary>
        /// 加载并实例化
        /// </summary>
        public GameObject LoadGo(string path, bool isCache = false, string goName = ".")
        {
            // A missing prefab makes Instantiate throw. The exception is caught and logged with
            // goName, and null is returned after a second error log.
            GameObject prefab = LoadRes<GameObject>(path, isCache);
            if (prefab == null)
            {
                Debuger.LogError("fail to LoadRes GameObject, check path = " + path);
            }
            GameObject go = null;
            try
            {
                go = Instantiate(prefab);
            }
            catch(Exception ex)
            {
                yX.Devs.Logger.D("====: "+goName);
                yX.Devs.Logger.D(ex.Message);
                yX.Devs.Logger.D(ex.StackTrace);
                yX.Devs.Logger.D("====");
            }
            
            if (go == null)
            {
                Debuger.LogError("fail to Instantiate GameObject, check path = " + path);
            }
            return go;
        }
        /// <summary>
        /// Returns the cached asset for path when there is one, cast with as T, so a cached asset
        /// of another type yields null. Otherwise it loads with Resources.Load and caches the
        /// result only when isCache is set and the load succeeded.
        /// </summary>
        public T LoadRes<T>(string path, bool isCache) where T : UnityEngine.Object
        {
            try
            {
                //优先取缓存
                if (resCache.Contains(path))
                {
                    return resCache[path] as T;
                }
            }
            catch (Exception ex)
            {
                // A failed cache lookup, such as one with a null path, is only logged, and loading
                // proceeds.
                UnityEngine.Debug.LogError(ex.Message + ",, " + path);
            }
            T res = Resources.Load<T>(path);
            if (res == null)
            {
                Debuger.LogError("res is null, check path = " + path);
            }
            else if (isCache)
            {
                // The key cannot already be present here, since a cached path would have returned
                // above.
                resCache.Add(path, res);
            }
            return res;
        }
    }
}

/*
 * Keeps a queue of inactive copies of one GameObject, made either from goPrefab or by loading path
 * through the ObjectPoolMgr singleton. InitPool or RefreshPool fills the queue up front. Obtain
 * hands out a queued copy, or creates a new one when the queue is empty and isAuto is set, until
 * size reaches maxSize. Objects handed out are reset through their RecycleObj components and
 * unparented, and Release parks them back under this transform, disabled, at the local origin.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Song.Unity.GameObjects
{
    /// <summary>
    /// 通用对象池(对象池中只有一种对象）
    /// 支持预先加载和动态加载
    /// </summary>
    public class ObjectPool : MonoBehaviour
    {
        /// <summary>
        /// Number of objects this pool has created or is meant to hold; Obtain raises it by one for
        /// each object it creates on demand.
        /// </summary>
        public int size;
        public int maxSize = 200;
        public string goName;
        public string path;
        //自动加载
        public bool isAuto;
        //使用实例化GO
        public GameObject goPrefab;
        //额外对象缓存
        private Dictionary<GameObject, RecycleObj[]> cachedComps = new Dictionary<GameObject, RecycleObj[]>();
        //对象池中的物体
        public Queue<GameObject> pools = new Queue<GameObject>();
        /// <summary>
        /// Loads size objects at once; a second call adds another size objects on top of those
        /// already queued.
        /// </summary>
        public void InitPool()
        {
            FillPool(size);
        }
        /// <summary>
        /// Loads only the shortfall between size and the current child count: with size 5 and 3
        /// children still parked it loads 2, and a zero or negative difference loads nothing.
        /// Objects handed out are unparented, so they are not counted as children.
        /// </summary>
        public void RefreshPool()
        {
            FillPool(size - transform.childCount);
        }
        private void FillPool(int count)
        {
            for (int i = 0; i < count; i++)
            {
                GameObject go;
                // With no prefab set, each copy comes from the resource at path, loaded with
                // caching on so that later copies reuse the same asset.
                if (goPrefab == null)
                {
                    go = SingletonScript<ObjectPoolMgr>.Instance.LoadGo(path, true);
                }
                else
                {
                    go = Instantiate(goPrefab);
                }
                if (go)
                {
                    // Renaming to goName is what lets ObjectPoolMgr.ReleaseObj find this pool
                    // again from the object's name.
                    go.name = goName;
                    go.transform.parent = this.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localEulerAngles = Vector3.zero;
                    go.SetActiveRecursively(false);
                    pools.Enqueue(go);
                }
                else
                    UnityEngine.Debug.LogError(path + "  null");
            }
        }
        public GameObject Obtain()
        {
            if (pools.Count > 0)
            {
                var go = pools.Dequeue();
                go.SetActiveRecursively(true);
                return ResetGo(go);
            }
            else if (isAuto)
            {
                // size counts every object made, not the ones queued: with maxSize 200 and 200
                // made, an empty queue gives null even though objects may come back later.
                if (size >= maxSize)
                {
                    print(string.Format("{0} reach max: {1}", this.name, maxSize));
                    return null;
                }
                GameObject go;
                if (goPrefab == null)
                {
                    go = SingletonScript<ObjectPoolMgr>.Instance.LoadGo(path, true);
                }
                else
                {
                    go = Instantiate(goPrefab);
                }
                // A failed load is logged, as in FillPool, and counts no slot.
                if (!go)
                {
                    UnityEngine.Debug.LogError(path + "  null");
                    return null;
                }
                size++;
                go.name = goName;
                go.transform.parent = this.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                return ResetGo(go);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Activates the object and calls Reset on each RecycleObj in its hierarchy, taken from
        /// cachedComps when present and looked up otherwise. It then detaches the object from the
        /// pool so the caller can place it freely.
        /// </summary>
        private GameObject ResetGo(GameObject go)
        {
            go.SetActiveRecursively(true);
            RecycleObj[] recycleObjs = null;
            cachedComps.TryGetValue(go, out recycleObjs);
            if (recycleObjs == null)
            {
                recycleObjs = go.GetComponentsInChildren<RecycleObj>();
            }
            for (int i = 0; i < recycleObjs.Length; i++)
            {
                recycleObjs[i].Reset();
            }
            go.transform.parent = null;
            return go;
        }
        /// <summary>
        /// A null or destroyed object is ignored. size stays as it is, so returning an object does
        /// not free room under maxSize.
        /// </summary>
        public void Release(GameObject go)
        {
            if (go)
            {
                go.transform.parent = this.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActiveRecursively(false);
                pools.Enqueue(go);
            }
        }
    }
}

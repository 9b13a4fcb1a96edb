/*
 * Loads one asset bundle from streaming assets and caches every prefab it lists for the app's
 * lifetime. LoadAssetBundle runs as a coroutine: it forwards the downloader's steps and takes the
 * loaded bundle. LoadManifest then reads a comma-separated name list from the bundle's main asset,
 * loads each named prefab into a name-keyed cache and stores the list under "all". GetPrefab and
 * GetManifest see data only after that coroutine has finished.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Song.Unity;

public class AssetManager : SingletonScript<AssetManager>
{
    // AssetBundle的名字
    const string ABName = "all.ab";

    // decor的AB包
    private AssetBundle decorAB;

    // 这个AB包中所有的Prefab
	private Dictionary<string, GameObject> cached = new Dictionary<string, GameObject>();
   
    private Dictionary<string, List<string>> cachedManifest = new Dictionary<string, List<string>>();

    public override void Awake()
    {
        base.Awake();
        // Kept across scene loads so the cached prefabs stay reachable.
        DontDestroyOnLoad(this.gameObject);
    }

    public IEnumerator LoadAssetBundle(int version)
    {
        string decorPath = AssetHelper.StreamingAssetsPath + ABName;
        var download = AssetBundleDownloader.downloadAssetBundle(decorPath, version);
        while (download.MoveNext())
        {
            yield return download.Current;
        }
        decorAB = AssetBundleDownloader.getAssetBundle(decorPath, version);
        var manifestLoad = LoadManifest(decorAB, "all");
        while (manifestLoad.MoveNext())
        {
            yield return manifestLoad.Current;
        }
    }

    IEnumerator LoadManifest(AssetBundle ab, string abName)
    {
        string names = ab.mainAsset.ToString();
        string[] nameRes = names.Split(',');

        var list = new List<string>();

        yield return null;
        // 把主要的Prefab全部存起来
        for (int i = 0; i < nameRes.Length; i++)
        {
            string name = nameRes[i].Trim();
            GameObject go = ab.Load(name) as GameObject;
            // A name repeated in the list makes Dictionary.Add throw, which ends the load
            // coroutine.
            cached.Add(name, go);
            // The list keeps the trimmed names, so manifest names match the cache keys.
            list.Add(name);
        }

        yield return null;
        // 存第一个AB的资源记录
        cachedManifest.Add(abName, list);
    }

    public List<string> GetManifest(string name)
    {
        // Throws KeyNotFoundException for an unknown key; "all" is the only key added here.
        return cachedManifest[name];
    }

    void OnDestroy()
    {
        Debug.Log("AssetManager.OnDestroy");
    }

	public GameObject GetPrefab(string name)
	{
		GameObject target = null;
		if (cached.TryGetValue (name, out target)) {
			return target;
		}
		return null;
	}
}

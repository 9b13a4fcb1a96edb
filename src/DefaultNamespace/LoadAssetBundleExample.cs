/*
 * Two ways of fetching a bundle file from the streaming assets folder and instantiating its
 * contents: a plain WWW load that unloads the bundle afterwards, and a cached load through
 * LoadFromCacheOrDownload. Start builds the file url and runs the uncached path; LoadFromFile
 * reads the bundle synchronously from disk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using brinenor.unity.extension;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DefaultNamespace
{
    public class LoadAssetBundleExample : BaseMonoBehaviour
    {
        private string url = "file://E:\\project\\doodle\\colorroad\\ColorRoad_Unity\\Assets\\StreamingAssets\\Test.sd";
        void Start ()
        {
            
            print(Application.streamingAssetsPath);
            // Replaces the field's initial path with the current platform's streaming assets
            // folder, which the loads below use.
            url = string.Format("file://{0}/{1}", Application.streamingAssetsPath,"Test.sd");
            print(url);
            StartCoroutine(LoadUnCache());
        }

        void LoadFromFile()
        {
            AssetBundle ab =
                AssetBundle.CreateFromFile(Application.streamingAssetsPath + "/Test.sd");
            Object prefab = ab.Load("Cube");
            Instantiate(prefab);
        }
        IEnumerator LoadUnCache()
        {
            // The using block disposes the WWW even when the error branch throws out of the
            // coroutine.
            using (var www = new WWW(url))
            {
                yield return www;
                if (www.error!=null)
                {
                    throw new Exception("WWW download had an error:" + www.error);
                }

                AssetBundle ab = www.assetBundle;
                var objects = ab.LoadAll();
                for (int i = 0; i < objects.Length; i++)
                {
                    print(objects[i].GetType());
                    if (objects[i]!=null)
                        Instantiate(objects[i]);
                    else
                    {
                        print("null");
                    }
                }
                // False unloads the bundle data but keeps the instances just created.
                ab.Unload(false);
            }
        }
        IEnumerator LoadCached()
        {
  
            // 等待Caching系统初始化
            while (!Caching.ready) {
                yield return null;
            }

            // 加载AssetBundle文件，如果之前已经缓存了就从Cache里进行读取，否则的话先从网络上下载再保存到Cache里
            using (var www = WWW.LoadFromCacheOrDownload (url, 0)) {
                yield return www;
                if (www.error != null) {
                    throw new Exception ("WWW download had an error:" + www.error);
                }
                AssetBundle assetBundle = www.assetBundle;
                var objects = assetBundle.LoadAll();
                for (int i = 0; i < objects.Length; i++)
                {
                    Instantiate(objects[i]);
                }
                
            }
        }
    }
}

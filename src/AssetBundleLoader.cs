using System;
using System.Collections;
using UnityEngine;
public class AssetBundleLoader {
    public UnityEngine.Object Obj;

    /// <summary>
    /// Coroutine. Afterwards Obj holds the loaded asset, or stays null if the download fails.
    /// </summary>
    public IEnumerator LoadBundle<T> (string url, int version, string assetName, string assetPath) where T : UnityEngine.Object {
        Obj = null;

        WWW download;
        if (Caching.enabled) {
            // LoadFromCacheOrDownload must wait until the cache system is ready.
            while (!Caching.ready)
                yield return null;

            download = WWW.LoadFromCacheOrDownload (url, version);

        } else {
            download = new WWW (url);
        }

        yield return download;

        if (download.error != null) {
            Debug.LogError (download.error);
            download.Dispose ();
            yield break;
        }

        var assetBundle = download.assetBundle;

        download.Dispose ();
        download = null;
        // A null or empty name selects the bundle's main asset.
        if (assetName == string.Empty || assetName == null)
            Obj = assetBundle.mainAsset;

        else {
            Obj = assetBundle.Load (assetName, typeof (T));

        }

        // Unload(false) releases the bundle data but keeps Obj and other loaded assets alive.
        assetBundle.Unload (false);
    }
}

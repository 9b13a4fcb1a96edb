/*
 * Downloads an asset bundle into a static table keyed by url and version, then loads one asset
 * from it as a coroutine. LoadBundle yields to the download routine, reads the stored bundle back,
 * puts the chosen asset in Obj and then unloads the bundle, which drops its table entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class AssetBundleLoader {
    public UnityEngine.Object Obj;

    public IEnumerator LoadBundle<T> (string url, int version, string assetName, string assetPath) where T : UnityEngine.Object {
        // Reset first so a caller checking Obj after a failed download sees null, not the previous
        // asset.
        Obj = null;

        yield return AssetBundleDownloader.downloadAssetBundle (url, version);

        var assetBundle = AssetBundleDownloader.getAssetBundle (url, version);
        if (assetBundle == null)
            yield break;
        if (assetName == string.Empty || assetName == null)
            Obj = assetBundle.mainAsset;

        else {
            Obj = assetBundle.Load (assetName, typeof (T));

        }

        // Passing false frees the bundle but leaves Obj loaded, and removing the entry means the
        // next call downloads again.
        AssetBundleDownloader.Unload (url, version, false);
    }
}

/// <summary>
/// Keeps each downloaded bundle by url and version until Unload.
/// </summary>
public static class AssetBundleDownloader {
    static Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle> ();

    public static IEnumerator downloadAssetBundle (string url, int version) {
        WWW download;
        if (Caching.enabled) {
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

        // The key is a plain concatenation, e.g. url "a.ab" with version 3 gives "a.ab3"; on error
        // no entry is stored, so getAssetBundle returns null.
        bundles[url + version] = download.assetBundle;

        download.Dispose ();
        download = null;
    }

    public static AssetBundle getAssetBundle (string url, int version) {
        AssetBundle bundle;
        bundles.TryGetValue (url + version, out bundle);
        return bundle;
    }

    public static void Unload (string url, int version, bool allObjects) {
        AssetBundle bundle = getAssetBundle (url, version);
        if (bundle != null) {
            bundle.Unload (allObjects);
            bundles.Remove (url + version);
        }
    }
}

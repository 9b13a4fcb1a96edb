/*
 * Test component with a button that downloads one bundle from the streaming assets folder through
 * AssetBundleDownloader, then instantiates two named prefabs from it; disabling the component
 * unloads the bundle.
 */
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

class AssetBundleManagerExample : MonoBehaviour {

    const string abName = "Decor.ab";

    public int version = 0;

    AssetBundle bundle;

    int loadNum;

    string url;

    void Awake () {

        url = string.Format ("{0}{1}", AssetHelper.StreamingAssetsPath, abName);
        print (url);
    }

    void OnGUI () {

        if (GUILayout.Button ("Download bundle")) {

            // A bundle already in the downloader table was fetched earlier, so the button does
            // nothing until OnDisable removes it.
            bundle = AssetBundleDownloader.getAssetBundle(url,version);

            if (!bundle) {
                StartCoroutine (DownloadAB ());
            }
        }

        GUILayout.Label ("load num = " + loadNum);
    }

    IEnumerator DownloadAB()
    {
        yield return StartCoroutine(AssetBundleDownloader.downloadAssetBundle(url,version));

        bundle = AssetBundleDownloader.getAssetBundle(url,version);

        var mainAsset = bundle.mainAsset;

        var prefab = bundle.Load("Building_DrugStore_x");

        Instantiate (prefab);

        prefab = bundle.Load("Building_Factory_x");

        Instantiate (prefab );
    }

    void OnDisable () {

        //退出时，保证AB包实例可能被销毁，就可以重新加载包了
        AssetBundleDownloader.Unload(url,version,false);
    }
}

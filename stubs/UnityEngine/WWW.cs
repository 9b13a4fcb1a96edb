// Stand-in for UnityEngine.WWW, AssetBundle, AssetBundleRequest and Caching (Unity engine, old API). Off-line:
// a WWW completes at once with the error "no network"; bundles hold no assets.
using System;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url) { this.url = url; }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public string url { get; private set; }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public string error { get { return "no network"; } }
        public string text { get { return ""; } }
        public byte[] bytes { get { return new byte[0]; } }
        public AssetBundle assetBundle { get { return null; } }
        public Texture2D texture { get { return null; } }

        public override bool keepWaiting { get { return false; } }

        public void Dispose() { }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
    }

    public class AssetBundle : Object
    {
        public Object mainAsset { get { return null; } }

        /// <summary>No bundle file is read here; there is no bundle to give.</summary>
        public static AssetBundle CreateFromFile(string path) { return null; }

        public static AssetBundle LoadFromFile(string path) { return null; }

        public Object Load(string name) { return null; }
        public Object Load(string name, Type type) { return null; }
        public Object[] LoadAll() { return new Object[0]; }
        public Object[] LoadAll(Type type) { return new Object[0]; }
        public Object LoadAsset(string name) { return null; }
        public Object LoadAsset(string name, Type type) { return null; }
        public T LoadAsset<T>(string name) where T : Object { return null; }
        public bool Contains(string name) { return false; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static class Caching
    {
        public static bool enabled { get { return true; } }
        public static bool ready { get { return true; } }

        public static bool CleanCache() { return true; }
    }
}

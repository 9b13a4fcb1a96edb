// Stand-in for UnityEngine.WWW, AssetBundle and Caching (Unity engine, old API). Off-line: a WWW completes at
// once with the error "no network"; there are no bundles.
using System;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url) { }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public string error { get { return "no network"; } }
        public AssetBundle assetBundle { get { return null; } }

        public override bool keepWaiting { get { return false; } }

        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        /// <summary>No bundle file is read here; there is no bundle to give.</summary>
        public static AssetBundle CreateFromFile(string path) { return null; }

        public Object mainAsset { get { return null; } }

        public Object Load(string name) { return null; }
        public Object Load(string name, Type type) { return null; }
        public Object[] LoadAll() { return new Object[0]; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static class Caching
    {
        public static bool enabled { get { return true; } }
        public static bool ready { get { return true; } }
    }
}

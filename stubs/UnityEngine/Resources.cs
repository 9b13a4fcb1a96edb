// Stand-in for UnityEngine.Resources, TextAsset and ResourceRequest (Unity engine): text assets are
// read from Resources/<path>.json or .txt beside the build; every other asset is a blank placeholder
// named after the path (a prefab carries what UnityPlayer.RegisterPrefab dressed it with).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes { get; private set; }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        internal TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; private set; }

        internal ResourceRequest(string path, Type type) : base(null)
        {
            m_Complete = () => asset = Resources.Load(path, type);
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance;
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                var text = ReadText(path);
                if (text != null || type == typeof(TextAsset))
                    return text;
            }
            // Unity returns null for a path that holds no asset, but here an Object or GameObject
            // request with no text file always yields a placeholder prefab, so such calls never
            // return null.
            if (type == typeof(Object) || type == typeof(GameObject))
                return Prefab(path);
            if (typeof(Component).IsAssignableFrom(type))
                return Prefab(path).GetComponent(type);
            // Any other concrete type is made blank and cached under its path and type, where
            // Unity would return null if nothing is there.
            var key = path + "|" + type.FullName;
            Object asset;
            if (!UnityPlayer.assets.TryGetValue(key, out asset))
            {
                if (type.IsAbstract)
                    return null;
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = LastPart(path);
                UnityPlayer.assets[key] = asset;
            }
            return asset;
        }

        public static ResourceRequest LoadAsync(string path)
        {
            return new ResourceRequest(path, typeof(Object));
        }

        /// <summary>
        /// Unity frees unreferenced assets here, but this stub frees nothing and only returns an
        /// operation.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation(null);
        }

        static TextAsset ReadText(string path)
        {
            foreach (var dir in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                foreach (var ext in new[] { ".json", ".txt" })
                {
                    var file = Path.Combine(dir, "Resources", path + ext);
                    if (File.Exists(file))
                        return new TextAsset(File.ReadAllBytes(file)) { name = LastPart(path) };
                }
            return null;
        }

        static string LastPart(string path)
        {
            return path.Substring(path.LastIndexOf('/') + 1);
        }

        /// <summary>The prefab placeholder for the path: made once, out of the scene, dressed by the registered setup.</summary>
        static GameObject Prefab(string path)
        {
            GameObject go;
            if (UnityPlayer.prefabs.TryGetValue(path, out go))
                return go;
            go = new GameObject(LastPart(path));
            go.m_IsAsset = true;
            go.IsPlaceholder = true;
            UnityPlayer.prefabs[path] = go;
            Action<GameObject> setup;
            if (UnityPlayer.prefabSetups.TryGetValue(path, out setup))
            {
                UnityPlayer.suspend++;
                try
                {
                    setup(go);
                }
                finally
                {
                    UnityPlayer.suspend--;
                }
            }
            UnityPlayer.MarkPlaceholder(go);
            return go;
        }
    }
}

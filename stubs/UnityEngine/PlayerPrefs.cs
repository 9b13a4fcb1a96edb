// Stand-in for UnityEngine.PlayerPrefs (Unity engine): typed key-values kept in a JSON file
// (PlayerPrefs.json) under Application.persistentDataPath, read on first use and written by Save.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>Each value is stored with its type letter: "i:5", "f:0.5", "s:text".</summary>
        static Dictionary<string, string> prefs;

        internal static void Unload()
        {
            prefs = null;
        }

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        static string Get(string key, char type)
        {
            string v;
            return Prefs.TryGetValue(key, out v) && v[0] == type ? v.Substring(2) : null;
        }

        static void Set(string key, char type, string value)
        {
            Prefs[key] = type + ":" + value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            var v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, 's') ?? defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, 's', value);
        }

        /// <summary>
        /// Unity also writes preferences to disk by itself when the application quits, but this
        /// stub writes only here, so values set after the last Save are lost once Unload clears the
        /// cache.
        /// </summary>
        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }
    }
}

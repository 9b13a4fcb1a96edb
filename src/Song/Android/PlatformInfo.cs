/*
 * A lazily created singleton whose private constructor reads the version number from the Android
 * activity once and caches it for IsHigherThan50. IS_USE_ANDROID is a static check of
 * Application.platform that the bridge code uses everywhere.
 */
using System;
using UnityEngine;
using Song.Debug;

namespace Song.Android
{
    public class PlatformInfo
    {
        private static PlatformInfo _instance;
        /// <summary>
        /// Stays 12 off Android, so IsHigherThan50 is false in the editor. It becomes 26 when the
        /// Java call throws.
        /// </summary>
        private int androidVersion = 12;

        private PlatformInfo()
        {
            if (PlatformInfo.IS_USE_ANDROID)
            {
                try
                {
                    AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    this.androidVersion = jo.Call<int>("getAndroidVersion");
                }
                catch (Exception ex)
                {
                    Debuger.LogWarning( ex);
                    this.androidVersion = 26;
                }
            }
        }

        public static PlatformInfo Instance
        {
            get
            {
                // The instance is created on first access, so the Java query runs only once for
                // the life of the process.
                if (_instance == null)
                {
                    _instance = new PlatformInfo();
                }

                return _instance;
            }
            
        }

        public static bool IS_USE_ANDROID
        {
            get
            {
                if (Application.platform == RuntimePlatform.Android)
                    return true;
                else
                    return false;
            }
            
        }
        public bool IsHigherThan50()
        {
            // The comparison is strictly greater than 21: a value of 22 gives true and 21 gives
            // false.
            return this.androidVersion > 21 ? true : false;
        }
    }
}

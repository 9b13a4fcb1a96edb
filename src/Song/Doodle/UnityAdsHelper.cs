/*
 * A singleton that forwards reward-ad requests to DoodlePlatform's interstitial call and raises
 * onVideoAds when readiness is reported. It keeps per-key usage counts in PlayerPrefs, using the
 * key strings themselves as storage names.
 */
using UnityEngine;
using Song.Unity;

namespace Song.Doodle
{
    public class UnityAdsHelper : SingletonScript<UnityAdsHelper>
    {
        public const string TYPE_GOLD = "TYPE_GOLD";
        public const string TYPE_SAVEME = "TYPE_SAVEME";

        public delegate void OnVideoAds(bool available);
        public event OnVideoAds onVideoAds;
        #region unity ads


        public string lastKey =TYPE_GOLD ;
        public void ShowUnityAds(string key)
        {
            // Records the key before showing the ad, so lastKey says which reward the latest
            // request was for.
            lastKey = key;
            DoodlePlatform.ShowInterstitial();
        }
        public void UnityAdsFinish(string str)
        {
        }
        /// <summary>
        /// Always raises the event with true, and the string argument is ignored.
        /// </summary>
        public void UnityAdsReady(string str)
        {
            if (onVideoAds != null )
                onVideoAds(true);
        }

        public void UnityAdsStart(string str)
        {
        }
        #endregion

        #region Reward Count

        public static int UNLIMIT = -1;
        public bool IsKeyAvailable(string key)
        {
            // TYPE_SAVEME allows up to 5: a stored count of 4 is available and 5 is not. TYPE_GOLD
            // and any other key get UNLIMIT (-1) and are always available.
            if (GetMaxCount(key) > GetCurrentCount(key) || GetMaxCount(key) == UNLIMIT)
            {
                return true;
            }
            return false;
        }

        public int GetCurrentCount(string key)
        {
            // PlayerPrefs.GetInt returns 0 for a key that was never stored, so every count starts
            // at 0.
            return PlayerPrefs.GetInt(key);
        }
		public void SetCurrentCount(string key, int count )
        {
            PlayerPrefs.SetInt(key,count);
        }

        public int GetMaxCount(string key)
        {
            switch (key)
            {
                case TYPE_SAVEME: return 5;
            }
            return UNLIMIT;
        }

        #endregion

        /// <summary>
        /// Sets both stored counters back to 0, which makes TYPE_SAVEME available again.
        /// </summary>
        public void Reset()
        {
            SetCurrentCount(TYPE_GOLD, 0);
            SetCurrentCount(TYPE_SAVEME, 0);
        }
    }
}

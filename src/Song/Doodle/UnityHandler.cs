using System;
using System.Collections.Generic;
using Song.Unity;
using UnityEngine;

namespace Song.Doodle
{
    /// <summary>
    /// Receives the platform's messages on the object "_UnityHandler" and hands them to the game's
    /// listeners. Each message carries one string, as the platform sends it. It lives in the launch
    /// scene and is kept across scene loads; it is never created on demand.
    /// </summary>
    public class UnityHandler : SingletonScript<UnityHandler>
    {
        /// <summary>
        /// Seconds that must pass after an interstitial before the next one is shown.
        /// </summary>
        const float AdsInterval = 30f;

        public Action<int> onPurchaseSuccess;
        public Action<long> onGetServerTime;
        public List<EventDelegate> onVideoReady = new List<EventDelegate>();
        public List<EventDelegate> onVideoClosed = new List<EventDelegate>();
        public List<EventDelegate> onVideoSkipped = new List<EventDelegate>();
        public List<EventDelegate> onInterstitialAdClosed = new List<EventDelegate>();

        private float lastAdsTime;

        public override void Awake()
        {
            IsDontDestroy = true;
            base.Awake();
        }

        /// <summary>
        /// Message: the server time in Unix seconds.
        /// </summary>
        public void GetServerTime(string utcSec)
        {
            if (onGetServerTime != null)
                onGetServerTime(long.Parse(utcSec));
        }

        /// <summary>
        /// Message: the store paid for the product at this index of the GoldItem table.
        /// </summary>
        public void PurchaseSuccess(string productIndex)
        {
            if (onPurchaseSuccess != null)
                onPurchaseSuccess(int.Parse(productIndex));
        }

        /// <summary>
        /// Message: a rewarded video is ready to show.
        /// </summary>
        public void VideoReady(string msg)
        {
            EventDelegate.Execute(onVideoReady);
        }

        /// <summary>
        /// Message: a rewarded video was watched and closed.
        /// </summary>
        public void VideoClosed(string msg)
        {
            EventDelegate.Execute(onVideoClosed);
        }

        /// <summary>
        /// Message: a rewarded video was skipped before its end.
        /// </summary>
        public void VideoSkipped(string msg)
        {
            EventDelegate.Execute(onVideoSkipped);
        }

        /// <summary>
        /// Message: an interstitial was closed; the interval to the next one starts here.
        /// </summary>
        public void InterstitialAdClosed(string msg)
        {
            lastAdsTime = Time.realtimeSinceStartup;
            EventDelegate.Execute(onInterstitialAdClosed);
        }

        /// <summary>
        /// True once AdsInterval seconds have passed since the last interstitial (or the start).
        /// </summary>
        public bool IsAdsTime()
        {
            return Time.realtimeSinceStartup - lastAdsTime >= AdsInterval;
        }

        /// <summary>
        /// Shows an interstitial when IsAdsTime allows it; go is the page asking (or null).
        /// </summary>
        public void ShowIntervalAds(GameObject go)
        {
            if (!IsAdsTime())
                return;
            lastAdsTime = Time.realtimeSinceStartup;
            DoodlePlatform.ShowInterstitial();
        }
    }
}

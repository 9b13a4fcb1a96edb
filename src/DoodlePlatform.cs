/*
 * Static bridge from game code to the Android activity. Most methods check
 * PlatformInfo.IS_USE_ANDROID, fetch the currentActivity object from the UnityPlayer Java class,
 * and call a Java method on it by name, passing ints, longs, bools or strings through JNI. No Java
 * object is cached, so every call repeats that lookup. Exceptions from the Java calls are caught
 * inside each method and are either logged through Debuger or dropped, so they never reach the
 * caller. Methods that return a value use a fixed default both off Android and when the Java call
 * throws, which keeps editor and desktop runs working.
 */
using System;
using UnityEngine;
using Song.Debug;

public class DoodlePlatform
{
    /// <summary>
    /// Vibrate sends the integer value of a member to the Java vibrate method. HeavyLong is handled
    /// on the Unity side and returns early, so only 0, 1 and 2 ever reach Java.
    /// </summary>
    public enum VibrateLevel
    {
        Light = 0,
        Medium = 1,
        Heavy = 2,
        HeavyLong = 3,
    }

    /// <summary>
    /// Asks the activity every time, with no caching. Off Android, or when the call throws, it
    /// returns 1000, so the &gt;= 21 test in IsGoodPhone passes there. This differs from
    /// PlatformInfo, which falls back to 12 or 26.
    /// </summary>
    public static int getAndroidVersion()
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                return jo.Call<int>("getAndroidVersion");
            }
            catch (Exception)
            {
            }
        }
        return 1000;
    }

    public static bool IsGoodPhone()
    {
        // All four tests must pass: render texture support, at least 512 MB of system memory, a
        // version of 21 or more, and more than 384,000 screen pixels. For example 720x1280 gives
        // 921,600 and passes, while 480x800 gives exactly 384,000 and fails because the comparison
        // is strict.
        return  SystemInfo.supportsRenderTextures &&
                SystemInfo.systemMemorySize >= 512 &&
                getAndroidVersion() >= 21  &&
               (Screen.width * Screen.height > 384 * 1000);
    }

    /// <summary>
    /// Every level is gated by GameContext's setting_shock flag. When shock is off nothing happens,
    /// including for HeavyLong, which falls through to the second check and fails it.
    /// </summary>
    public static void Vibrate(VibrateLevel level)
    {
		// HeavyLong uses Unity's own Handheld.Vibrate rather than the activity's vibrate method,
		// so it has no strength level on the Java side.
		if (level==VibrateLevel.HeavyLong && GameContext .Instance .setting_shock )
		{
			if (Song.Android.PlatformInfo.IS_USE_ANDROID)
              {
				Handheld.Vibrate();
              }
			// Returning here even off Android keeps HeavyLong away from the Java vibrate call on
			// every platform.
			return;
		}
		if (Song.Android.PlatformInfo.IS_USE_ANDROID && GameContext .Instance .setting_shock )
		{
			try
			{
				AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				// The enum is cast so that Java receives a plain int, for example Medium arrives
				// as 1.
				jo.Call("vibrate", (int)level);
			}
			catch (Exception e)
			{
				Debuger.Log(e);
			}
		}
    }
    /// <summary>
    /// The duration is passed straight through as a Java int with no range check. It uses the same
    /// setting_shock gate as Vibrate.
    /// </summary>
    public static void VibrateWithTime(int milliSeconds)
    {
		if (Song.Android.PlatformInfo.IS_USE_ANDROID && GameContext .Instance .setting_shock )
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("vibrateWithTime", milliSeconds);
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
    }

	/// <summary>
	/// This only starts the purchase on the Java side. The method returns nothing, so the purchase
	/// outcome is not reported to the caller through this call.
	/// </summary>
	public static void Purchase(int id)
    {
		if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("purchase", id);
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
    }

    /// <summary>
    /// A request with no return value, so any server time the activity obtains is not handed back
    /// through this method.
    /// </summary>
    public static void fetchServerTimeSec()
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("fetchServerTimeSec");
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
    }
    /// <summary>
    /// Hiding always reaches the Java side on Android. Showing can be refused by the two checks
    /// below.
    /// </summary>
    public static void SetBanner(bool visible)
    {
        
        // Time.time counts seconds since the game started, so any request to show the banner in
        // the first 30 seconds is dropped on every platform. A request at 29.5 seconds is ignored,
        // while one at 30 goes on.
        if (visible && Time.time < 30)
            return;
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
			// A show request stops here only when adfree and UnityHandler's IsAdsTime() are both
			// true. If adfree is true but IsAdsTime() is false, setBanner(true) is still sent.
			if (visible && GameContext .Instance.adfree && Song.Unity.SingletonScript<Song.Doodle.UnityHandler>.Instance.IsAdsTime() )
                return;
            try
            {
				AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("setBanner", visible);
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
    }

    /// <summary>
    /// Skipped entirely when GameContext reports adfree. Only this overload records a "show" event
    /// with the logger. It does so before the Java call, so the event is logged even if
    /// showInterstitial then throws.
    /// </summary>
    public static void ShowInterstitial()
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID && !GameContext.Instance.adfree)
        {
            try
            {
                FlurryLogger .Instance .AD_Interstitial ("show");
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("showInterstitial");
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
    }

    /// <summary>
    /// Uses the same adfree gate as the overload without arguments but logs no event. The delay is
    /// sent as a Java long, so JNI looks up a showInterstitial that takes a long.
    /// </summary>
    public static void ShowInterstitial(long delay)
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID && !GameContext .Instance .adfree)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("showInterstitial", delay);
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
    }

    /// <summary>
    /// The single long is the timeout. The one-argument and two-argument forms resolve to different
    /// Java overloads of showInterstitialOnLoaded by their argument lists.
    /// </summary>
    public static void ShowInterstitialOnLoaded(long timeout)
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID && !GameContext.Instance.adfree)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("showInterstitialOnLoaded", timeout);
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
    }

    /// <summary>
    /// Delay and timeout are passed as two longs, in that order.
    /// </summary>
    public static void ShowInterstitialOnLoaded(long delay, long timeout)
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID && !GameContext .Instance .adfree)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("showInterstitialOnLoaded", delay, timeout);
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
    }

    /// <summary>
    /// There is no adfree check here, so the cancel call is made whatever the adfree flag says.
    /// </summary>
    public static void CancelInterstitialOnLoaded()
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("cancelInterstitialOnLoaded");
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
    }

    /// <summary>
    /// Unlike the interstitial methods, this ignores adfree. The video "show" event is logged
    /// before the Java call.
    /// </summary>
    public static void ShowVideoAds()
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
            try
            {
                FlurryLogger .Instance .AD_Video("show" );
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("showVideoAds");
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
    }

    /// <summary>
    /// When the Java call throws, the catch falls through to the final return. So this reports
    /// ready both off Android and on failure.
    /// </summary>
    public static bool IsVideoAdsReady()
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                return jo.Call<bool>("isVideoAdsReady");
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
        return true;
    }

    /// <summary>
    /// Returns 0 both off Android and on a failed call, so a failure cannot be told apart from a
    /// real zero.
    /// </summary>
    public static int GetBonusAlreadyGet()
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                return jo.Call<int>("getBonusAlreadyGet");
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
        return 0;
    }

    /// <summary>
    /// serverTime travels to Java as a long without any conversion. The result is 0 off Android or
    /// when the call fails.
    /// </summary>
    public static int GetBonusDayCount(long serverTime)
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                return jo.Call<int>("getBonusDayCount", serverTime);
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
        return 0;
    }

    /// <summary>
    /// Takes the same kind of long server time as GetBonusDayCount. Nothing is returned, so a
    /// failure shows only in the log.
    /// </summary>
    public static void SetBonusDay(long serverTime)
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("setBonusDay", serverTime);
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
    }
    /// <summary>
    /// Defaults to true off Android and on failure, so a failed query reports the network as
    /// available.
    /// </summary>
    public static bool IsNetworkAvailable()
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                return jo.Call<bool>("isNetworkAvailable");
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
        return true;
    }
    /// <summary>
    /// There is no return value, so the caller cannot tell whether anything was opened.
    /// </summary>
    public static void OpenNetwork()
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("openNetwork");
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
    }

    /// <summary>
    /// Falls back to Application.persistentDataPath both off Android and when the Java call throws,
    /// so a path string comes back either way.
    /// </summary>
    public static string GetStorageRoot()
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                return jo.Call<string>("getStorageRoot");
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
        return Application.persistentDataPath;
    }

    /// <summary>
    /// Returns 0 off Android or on failure.
    /// </summary>
    public static int getVersionCode()
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                return jo.Call<int>("getVersionCode");
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
        return 0;
    }
    /// <summary>
    /// Returns the fixed string "0.9.0" off Android or on failure, so version checks in the editor
    /// always see that value.
    /// </summary>
    public static string getVersionName()
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                return jo.Call<string>("getVersionName");
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
        return "0.9.0";
    }

    public static void ClearNotification()
    {
        if(Song.Android.PlatformInfo.IS_USE_ANDROID )
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("clearNotification");
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
    }

    public static void Rate()
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("rate");
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
    }

    /// <summary>
    /// The text is upper-cased before the platform check and outside the try block. A null content
    /// therefore throws NullReferenceException to the caller on every platform.
    /// </summary>
    public static void Toast(string content)
    {
        content = content.ToUpper();
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("showToast", content);
            }
            catch (Exception e)
            {
                Debuger.Log(e);
            }
        }
    }

    /// <summary>
    /// Unlike most methods here, failures are swallowed without logging. SetFlushNoticeTimeStamp,
    /// hideBottomUIMenu, onExitGame, EnableInput, HideSplash and initABTest behave the same way.
    /// </summary>
    public static void SetNotifiSwitch(bool isSwitch)
    {
		if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
			try
			{
				AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("setNotifiSwitch", isSwitch);
			}
			catch (Exception  )
			{
				
			}
        }
    }

    public static void setEnsureNotifies()
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
            {
                try
                {
                    AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    jo.Call("setEnsureNotifies");
                }
                catch (Exception e)
                {
                    Debuger.Log(e);
                }
            }
    }

    /// <summary>
    /// Returns false off Android or when the call fails.
    /// </summary>
    public static bool isOpenAdTest()
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
            {
                try
                {
                    AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    return jo.Call<bool>("isOpenAdTest");
                }
                catch (Exception e)
                {
                    Debuger.Log(e);
                }
            }
            return false;
    }

    /// <summary>
    /// FlushNotify also reaches this method.
    /// </summary>
    public static void SetFlushNoticeTimeStamp()
    {
		if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
		    try
			{
				AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("setFlushNoticeTimeStamp");
			}
			catch (Exception  )
			{
				
			}
        }
    }

    public static void hideBottomUIMenu()
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
            {
                
                try
                {
                    AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    jo.Call("hideBottomUIMenu");
                }
                catch (Exception )
                {
                    
                }
            }
    }

    public static void onExitGame()
    {
        
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {
            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("onExitGame");
            }
            catch (Exception)
            {

            }
        }
    }

    /// <summary>
    /// The Java method name starts with a capital letter, like HideSplash. JNI lookup is
    /// case-sensitive, so these names must match the activity's methods exactly.
    /// </summary>
    public static void EnableInput(bool enable)
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {

            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("EnableInput", enable);
            }
            catch (Exception)
            {

            }
        }
    }

	public static void HideSplash()
	{
		if (Song.Android.PlatformInfo.IS_USE_ANDROID)
		{
			
			try
			{
				AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("HideSplash");
			}
			catch (Exception )
			{
				
			}
		}
	}

    public static void initABTest()
    {
        if (Song.Android.PlatformInfo.IS_USE_ANDROID)
        {

            try
            {
                AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("initABTest");
            }
            catch (Exception)
            {

            }
        }
    }

    /// <summary>
    /// Always false. It never consults the Java side, even after initABTest has run.
    /// </summary>
    public static bool isTestA()
    {
        return false;
    }
    /// <summary>
    /// Forwards to SetFlushNoticeTimeStamp and inherits its silent error handling.
    /// </summary>
    public static void FlushNotify()
    {
        SetFlushNoticeTimeStamp();
    }
}

/*
 * Sets app-wide options at startup: fullscreen, single touch and 60 fps. It subscribes to platform
 * events for purchases, server time, and video and interstitial closes. It also increments the
 * login count and records the install version once. A successful purchase grants gold, lives or ad
 * removal according to the item type, refreshes an open IAP dialog and logs the charge. Ad-close
 * events are logged with short debounce windows.
 */
using Config.JsonConfig;
using Song;
using Song.Doodle;
using Song.Unity;
using Song.Unity.UI;
using Song.Utils;
using brinenor.util.time;
using UnityEngine;
using jalriNor.Excel;
using jalriNor.Cs;

public class SpeedCarUnityHandler : MonoBehaviour
{
    void Awake()
    {
        Screen.fullScreen = true;
        Input.multiTouchEnabled = false;
        Application.targetFrameRate = 60;
        SingletonScript<UnityHandler>.Instance.onPurchaseSuccess += OnPurchaseSuccess;
        SingletonScript<UnityHandler>.Instance.onGetServerTime += OnGetServerTime;
        AnimationOrTween.EventDelegateHelper.DelegateAdd(SingletonScript<UnityHandler>.Instance.onVideoClosed, OnVideoClosed, false);
        AnimationOrTween.EventDelegateHelper.DelegateAdd(SingletonScript<UnityHandler>.Instance.onInterstitialAdClosed, OnInterstitialAdClosed, false);
        GameContext.Instance.login_count += 1;
        DoodlePlatform.FlushNotify();
        DoodlePlatform.setEnsureNotifies();
        // A negative value means no version has been stored yet, so the version code is recorded
        // only the first time.
        if (GameContext.Instance.install_version_code < 0)
        {
            GameContext.Instance.install_version_code = DoodlePlatform.getVersionCode();
        }
    }

    void SetABTest()
    {
        var key = Release.KeyABTest();
        // A stored value of -1 means no group has been assigned yet. The group is chosen once from
        // the parity of the current second, so second 37 gives B. It is then saved, so the player
        // keeps that group afterwards.
        if (PlayerPrefs.GetInt(key, -1) == -1)
        {
            int abTestFlg = System.DateTime.Now.Second % 2;
            PlayerPrefs.SetInt(key, abTestFlg);
            PlayerPrefs.Save();
            if (abTestFlg == 0)
            {
                FlurryLogger.Instance.ABTest("A");
            }
            else
            {
                FlurryLogger.Instance.ABTest("B");
            }
        }
    }

    private float lastInterstitialAdClosedTime = 0;
    void OnInterstitialAdClosed()
    {
        // Closes within 0.5 seconds of the last logged one are ignored. For example, closes at
        // 10.0 and 10.3 are logged only once.
        if (RealTime.time - lastInterstitialAdClosedTime > 0.5f)
        {
            lastInterstitialAdClosedTime = RealTime.time;
            FlurryLogger.Instance.AD_Interstitial("close");
        }
    }

    private float lastVideoCloseTime = 0;

    void OnVideoClosed()
    {
        // Same debounce as interstitials, with a one-second window.
        if (RealTime.time - lastVideoCloseTime > 1f)
        {
            lastVideoCloseTime = RealTime.time;
            FlurryLogger.Instance.AD_Video("close");
        }
    }

    public void OnPurchaseSuccess(int id)
    {
        GoldItem item = SingletonScript<GameModel>.Instance.GetGoldItem(id);
        // An unrecognised item type grants nothing, but the dialog refresh and the charge log
        // below still run.
        if (item.type.Equals("gold"))
        {
            DataManager.Instance.AddGold(item.count);
        }
        else if (item.type.Equals("life_count"))
        {
            DataManager.Instance.AddLife(item.count);
        }
        else if (item.type.Equals("adfree"))
        {
            DataManager.Instance.Adfree();
        }
        if (UIManager.Instance != null)
        {
            DlgIAP dlgIAP = UIManager.Instance.GetPage<DlgIAP>();
            // Show is called only when the IAP page exists and is not closed, so it redraws the
            // open dialog.
            if(dlgIAP!=null && !dlgIAP.IsClose())
                dlgIAP.Show();
        }
        FlurryLogger.Instance.Charge(item.id);
        
    }

    public void OnGetServerTime(long utcSec)
    {
        Debug.Log("OnGetServerTime: " + TimeHelper.JavaUtcSecondToLocalDateTime(utcSec));
        // The server time is stored before UpdateDailyBonus runs.
        WSTimer.loginPlatTime = utcSec;
        DataManager.Instance.UpdateDailyBonus();
    }

    void OnDestroy()
    {
        SingletonScript<UnityHandler>.Instance.onPurchaseSuccess -= OnPurchaseSuccess;
        SingletonScript<UnityHandler>.Instance.onGetServerTime -= OnGetServerTime;
    }
}

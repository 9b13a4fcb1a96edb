/*
 * Runs the page shown when a challenge level is failed. Show keeps the level passed as its first
 * message, raises the finished-level count, subscribes to the video-ad ready and closed events and
 * grays the screen; Close removes those handlers, fades out the lose sound and restores the
 * screen. The skip button shows only while a video ad is ready and the level is not already
 * complete. Closing a watched video while the page is active marks the level complete and calls
 * ReturnChallenge, and retry restarts the same level.
 */
using UnityEngine;
using Song.Unity.UI;
using Song.Unity;
using Control;
using jalriNor.Cs;
using jalriNor.Excel;
using Song.Doodle;
using AnimationOrTween;

public class PageChallengeFail : FullScreenUIForm
{
	public object levelConfig;
    GameObject gpSkipTrack;

    public override void Awake()
    {
        base.Awake();
        Type.showType = UIFormShowType.ReverseChange;

        // Found once and toggled by SetVideoSkip; if the child is missing, Find returns null and
        // reading gameObject throws here.
        gpSkipTrack = transform.Find("btn_skip_track").gameObject;
    }

    private void OnVideoReady()
    {
        SetVideoSkip(DoodlePlatform.IsVideoAdsReady());
    }

    private void OnVideoClosed()
    {
        // Acts only while this page's object is active; otherwise the closed-video event is
        // ignored.
        if(gameObject.activeSelf)
        {
            Skip();
            SingletonScript<GameManager>.Instance.ReturnChallenge();
        }
    }

    public void Skip()
    {
        DataManager.Instance.CompleteLevel(levelConfig);
    }
	
	public override void Show(params object[] messages)
	{
		base.Show(messages);
		// When no message is passed, the previous levelConfig is kept and the counter is left
		// alone.
		if(messages.Length > 0)
		{
			levelConfig = messages[0];
            Singleton<GameContext>.Instance.level_finish_count++;
		}
        // Each handler added here is removed in Close with a new delegate for the same method.
        EventDelegateHelper.DelegateAdd(SingletonScript<UnityHandler>.Instance.onVideoReady, new EventDelegate.Callback(OnVideoReady), false);
        EventDelegateHelper.DelegateAdd(SingletonScript<UnityHandler>.Instance.onVideoClosed, new EventDelegate.Callback(OnVideoClosed), false);
        // Sets the button from the current ad state; OnVideoReady refreshes it when UnityHandler
        // raises that event.
        SetVideoSkip(DoodlePlatform.IsVideoAdsReady());
        Game.ScreenEffectManager.Gray();
	}
	public override void Close()
	{
		base.Close();
        EventDelegateHelper.DelegateRemove(SingletonScript<UnityHandler>.Instance.onVideoReady, new EventDelegate.Callback(OnVideoReady));
        EventDelegateHelper.DelegateRemove(SingletonScript<UnityHandler>.Instance.onVideoClosed, new EventDelegate.Callback(OnVideoClosed));
        SingletonScript<SoundManager>.Instance.StopSoundFade(SoundURL.FX_LOSE);
        Game.ScreenEffectManager.Normal();
	}
	/// <summary>
	/// The back key does nothing on this page.
	/// </summary>
	public override void ClickBackKey()
	{}
    private void SetVideoSkip(bool available)
    {
        bool complete = false;
        // With no level stored, complete stays false and ad readiness alone decides visibility.
        if (null != levelConfig)
        {
            ClassicLevel lc = levelConfig as ClassicLevel;
            complete = lc.complete;
        }
        // Example: ad ready and level incomplete gives true, so the button shows; once the level
        // is complete it stays hidden even with an ad ready.
        gpSkipTrack.SetActive(available && !complete);
    }

	public override void OnClick(GameObject go)
	{
		switch (go.name) 
        {
            case "btn_home":
                // 闯关失败，返回地图之间显示插屏广告
                SingletonScript<UnityHandler>.Instance.ShowIntervalAds(gameObject);

                SingletonScript<GameManager>.Instance.ReturnChallenge();
			break;
		case "btn_retry":
			BtnRetry();

            SingletonScript<UnityHandler>.Instance.ShowIntervalAds(gameObject);
            break;
        case "btn_skip_track":
            // The skip itself happens in OnVideoClosed when the ad closes, not at this point.
            DoodlePlatform.ShowVideoAds();
            Singleton<FlurryLogger>.Instance.Buttom("video_ad_skip");
            break;
		}
	}

    public void BtnRetry()
    {
        // Direct cast, so levelConfig must be the ClassicLevel stored by Show.
        SingletonScript<GameManager>.Instance.StartChallengeLevel((ClassicLevel)levelConfig);
	}

	public override void OnDrag(GameObject go, Vector2 delta)
	{
	}
	public override void OnPress(GameObject go, bool pressed)
	{
	}
	public override void OnHover(GameObject go, bool isOver)
	{
	}
}

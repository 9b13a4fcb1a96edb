/*
 * Shows a full-screen revive prompt for the endless B mode. Show resets the countdown, fills the
 * level labels, grays the screen and subscribes to the video-closed event. Update then advances
 * the countdown and shrinks the bar, and once it runs out it hands over to the fail page. Tapping
 * the video button while an ad is available plays it, and closing that ad while the page is still
 * active logs the revive and asks the game manager to revive the player. Close restores the screen
 * effect and drops the delegates.
 */
using UnityEngine;
using Song.Unity.UI;
using Song.Unity;
using Control;
using Game;
using Song.Doodle;
using AnimationOrTween;
using yX;
using jalriNor.Unity.GameObjects;
using System;
using DG.Tweening;

public class PageRevive_B : FullScreenUIForm
{
    /// <summary>
    /// Countdown length in seconds; UpdateProgress divides by it, so it must not be zero.
    /// </summary>
    public float duration = 5f; //这个特殊，复活倒计时时间
    public UIStretch progressStretch;
    private float time;
    private bool canVideoRevive;

	GameObject btnReviveVideoAD;
    private GameObject sliderBg;
    private GameObject sliderFore;
    UIWidget bgBlack;
    UISprite btn;
    UILabel lbRevive;
    UISprite icon;
    GameObject noThanks;
    UISlider slider;

    UILabel lbCurLevel;
    UILabel lbNextLevel;
    UILabel lb_percent;
    
    public override void Awake()
    {
        base.Awake();

        this.Type.showType = UIFormShowType.ReverseChange;

        this.slider = transform.FindComponent<UISlider>("challenge_p1");
        this.lb_percent = transform.FindComponent<UILabel>("label_revive_baifenbi");
        this.lbCurLevel = gameObject.FindComponent<UILabel>("lb_cur_level");
        this.lbNextLevel = gameObject.FindComponent<UILabel>("lb_next_level");

        this.progressStretch = UnityHelper.FindTheChildNode(gameObject, "revive_xutiao_02").GetComponent<UIStretch>();
        this.bgBlack = UnityHelper.FindTheChildNode(gameObject, "bg_collider").GetComponent<UIWidget>();
        this.noThanks = UnityHelper.FindTheChildNode(gameObject, "label_nothanks").gameObject;
        this.btnReviveVideoAD = UnityHelper.FindTheChildNode(gameObject, "btn_revive_video_AD").gameObject;
        this.sliderBg = UnityHelper.FindTheChildNode(gameObject, "revive_xutiao_01").gameObject;
        this.sliderFore = UnityHelper.FindTheChildNode(gameObject, "revive_xutiao_02").gameObject;
        this.btn = UnityHelper.FindTheChildNode(gameObject, "btn_revive_video_AD").GetComponent<UISprite>();
        this.lbRevive = UnityHelper.FindTheChildNode(gameObject, "label_revive_kshipin").GetComponent<UILabel>();
        this.icon = UnityHelper.FindTheChildNode(gameObject, "revive_kshipin").GetComponent<UISprite>();


        // Stays registered for the object's lifetime and is removed only in OnDestroy, not in
        // Close.
        MessageCenter.AddMsgListener("update_endless_b_progress", OnUpdatePercent);
	}

    void OnUpdatePercent(KeyValuesUpdate kv)
    {
       // The message value is a 0–1 fraction shown as a clamped whole percent, e.g. 0.375 becomes
       // "37%".
       this.lb_percent.text = string.Format("{0}%", Mathf.Clamp((int)((float)kv.Values * 100), 0, 100));

        float from = 0.04f;
        float to = 1f;

        // Maps the fraction onto 0.04–1 so the slider is never fully empty, e.g. 0.5 gives 0.04 +
        // 0.96 × 0.5 = 0.52.
        this.slider.value = from + (to - from) * (float)kv.Values;
    }


    private void OnDestroy()
	{
		MessageCenter.RemoveMsgListener("update_endless_b_progress", OnUpdatePercent);
    }

    void OnVideoReady()
    {
        this.SetVideoRevive(DoodlePlatform.IsVideoAdsReady());
    }


	void OnVideoClosed()
	{
        // An ad can close after this page has been hidden, and then no revive is granted.
        if (this.gameObject.activeSelf)
        {
            jalriNor.Cs.Singleton<FlurryLogger>.Instance.Revive_count("video_revive", jalriNor.Cs.Singleton<GameContext>.Instance.level_circle.ToString(), jalriNor.Cs.Singleton<GameContext>.Instance.level_score.ToString());
            this.Revive();
        }
    }
    
	public void ResetUI()
	{
		time = 0;
        btnReviveVideoAD.SetActive(true);
        SetVideoRevive(DoodlePlatform.IsVideoAdsReady());
	}

    /// <summary>
    /// The back key is ignored, so the page is left only by timeout, the background tap, the no-ad
    /// path or a video revive.
    /// </summary>
    public override void ClickBackKey()
    {
        // 禁止返回键
        return;
    }
        
    void Update()
    {
		this.time += Time.deltaTime;

		// Once the countdown passes duration, the video button is grayed out and the fail page is
		// shown.
		if(this.time>=duration) 
		{
			this.SetVideoRevive(false);
			this.GoEndlessBalance();
		}

		UpdateProgress();
        
    }

    void UpdateProgress()
    {   
        // Remaining fraction of the countdown, e.g. duration 5 and time 2 give a width of 0.6.
        this.progressStretch.relativeSize.x = 1f * (1 - time / duration);
        if (this.progressStretch.relativeSize.x == 0)
        {
            this.progressStretch.gameObject.SetActive(false);
        }
    }

    private void SetVideoRevive(bool available)
    {
        btn.color = available ? Color.white : Color.gray;
        lbRevive.color = available ? Color.white : Color.gray;
        icon.color = available ? Color.white : Color.gray;
        // OnClick checks this flag before playing an ad.
        this.canVideoRevive = available;

        this.sliderBg.SetActive(available);
        this.sliderFore.SetActive(available);
    }

    void GoEndlessBalance()
    {
		SingletonScript<UIManager>.Instance.CloseAll();
        SingletonScript<UIManager>.Instance.Show("PageEndlessFail");
    }

    void Revive()
    {
        SingletonScript<GameManager>.Instance.OnRevive();

        jalriNor.Cs.Singleton<GameContext>.Instance.revive_count++;
    }


    public override void Show(params object[] messages)
    {
        base.Show(messages);

		EventDelegateHelper.DelegateAdd(SingletonScript<UnityHandler>.Instance.onVideoClosed, OnVideoClosed, false);

        this.ResetUI();

        // The level is zero-based and shown with two digits, e.g. level 0 shows "01" and next
        // "02".
        this.lbCurLevel.text = string.Format("{0:D2}", jalriNor.Cs.Singleton<GameContext>.Instance.endless_b_level + 1);
        this.lbNextLevel.text = string.Format("{0:D2}", jalriNor.Cs.Singleton<GameContext>.Instance.endless_b_level + 2);

        ScreenEffectManager.Gray();
        this.bgBlack.gameObject.SetActive(false);
        noThanks.SetActive(false);
        if (DoodlePlatform.IsVideoAdsReady())
        {
            this.OnVideoReady();
            // For the first 3 seconds the background collider and no-thanks label stay hidden, so
            // tapping the background cannot skip to the fail page yet.
            SingletonScript<Song.Async.Handler>.Instance.HandleDelay((message) =>
            {
                bgBlack.gameObject.SetActive(true);
                noThanks.SetActive(true);
            }, 3f); 
        }
        else
        {
            bgBlack.gameObject.SetActive(true);
            noThanks.SetActive(true);
            // With no ad ready there is nothing to offer, so the page goes straight to the fail
            // page.
            this.GoEndlessBalance();
        }

        if (Release.openUIDebug)
        {
            SingletonScript<UIManager>.Instance.Show("FixedDebug");
        }
    }


    public override void Close()
    {
        base.Close();
        ScreenEffectManager.Normal();
		EventDelegateHelper.DelegateRemove(SingletonScript<UnityHandler>.Instance.onVideoReady, OnVideoReady);
		EventDelegateHelper.DelegateRemove(SingletonScript<UnityHandler>.Instance.onVideoClosed, OnVideoClosed);
    }


    public override void OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "bg_collider":
                this.GoEndlessBalance();
                break;
            case "btn_revive_video_AD":
                if (this.canVideoRevive)
                {
                    // With 0.7 s or less left, the countdown is pushed back 0.5 s so it does not
                    // run out as the ad starts, e.g. time 4.5 of 5 becomes 4.0, leaving 1.0 s.
                    if(this.duration-this.time<=0.7f)
                    {
                        this.time -= 0.5f;
                    }
                    DoodlePlatform.ShowVideoAds();
                }
                break;

            default:
                break;
        }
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

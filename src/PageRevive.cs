/*
 * Runs the revive countdown after an endless run ends. Show subscribes to the video-closed event,
 * resets the UI and grays the screen. It then offers a video revive, or goes straight to the
 * endless balance page when no ad is ready. Update advances time each frame and shrinks the bar;
 * at duration the revive is disabled and the balance page opens. Score and road labels follow
 * GameContext key listeners, registered in Awake and removed in OnDestroy, and a finished video
 * revives only while the page is active.
 */
using AnimationOrTween;
using Control;
using Game;
using Song.Doodle;
using Song.Unity;
using Song.Unity.UI;
using System;
using UI;
using UnityEngine;
using jalriNor.Unity.GameObjects;

public class PageRevive : FullScreenUIForm
{
    public UILabel lbScore;
    public UILabel lbCircle;
    public UILabel lbBest;
    GameObject bgBest;

    public UIStretch progressStretch; // 进度条
    /// <summary>
    /// Countdown length in seconds.
    /// </summary>
    public float duration = 5;
    /// <summary>
    /// Seconds elapsed since ResetUI; the revive button can also move it back.
    /// </summary>
    private float time;
    /// <summary>
    /// Gates the revive button; set only through SetVideoRevive.
    /// </summary>
    bool canVideoRevive = false;

    GameObject btnReviveVideoAD;
    GameObject sliderBg;
    GameObject sliderFore;
    UIWidget bgBlack;

    UISprite btn;
    UILabel lbRevive;
    UISprite icon;

    GameObject noThanks;

    UISlider slider;
    UISprite iconPresent;
    GameObject iconCar;

    public override void Awake()
    {
        base.Awake();
        Type.showType = UIFormShowType.ReverseChange;
        this.slider = transform.FindComponent<UISlider>("challenge_p1");
        this.iconPresent = transform.FindComponent<UISprite>("icon_present");
        this.iconCar = slider.transform.FindChildRecursive("icon_car").gameObject;

        this.progressStretch = this.gameObject.FindTheChildNode("revive_xutiao_02").GetComponent<UIStretch>();
        this.bgBest = this.gameObject.FindTheChildNode("revive_best_01").gameObject;
        bgBlack = this.gameObject.FindTheChildNode("bg_collider").GetComponent<UIWidget>();
        lbScore = this.gameObject.FindTheChildNode("label_revive_shuzi").GetComponent<UILabel>();
        lbCircle = this.gameObject.FindTheChildNode("label_revive_quan").GetComponent<UILabel>();
        lbBest = this.gameObject.FindTheChildNode("label_revive_zuijia").GetComponent<UILabel>();
        noThanks = this.gameObject.FindTheChildNode("label_nothanks").gameObject;

        btnReviveVideoAD = this.gameObject.FindTheChildNode("btn_revive_video_AD").gameObject;
        sliderBg = this.gameObject.FindTheChildNode("revive_xutiao_01").gameObject;
        sliderFore = this.gameObject.FindTheChildNode("revive_xutiao_02").gameObject;
        btn = this.gameObject.FindTheChildNode("btn_revive_video_AD").GetComponent<UISprite>();
        lbRevive = this.gameObject.FindTheChildNode("label_revive_kshipin").GetComponent<UILabel>();
        icon = this.gameObject.FindTheChildNode("revive_kshipin").GetComponent<UISprite>();
        
        GameContext.Instance.RegisterKvListener<int>("level_score", OnScoreChange);
        GameContext.Instance.RegisterKvListener<int>("level_circle", OnCircleChange);
    }

    void OnDestroy()
    {
        GameContext.Instance.UnregisterKvListener<int>("level_score", OnScoreChange);
        GameContext.Instance.UnregisterKvListener<int>("level_circle", OnCircleChange);
    }

    void OnVideoReady()
    {
        SetVideoRevive(DoodlePlatform.IsVideoAdsReady());
    }

    /// <summary>
    /// Only revives while this page is still active, so an ad closed after leaving has no effect.
    /// </summary>
    void OnVideoClosed()
    {
        if (this.gameObject.activeSelf)
        {
            FlurryLogger.Instance.Revive_count("video_revive", GameContext.Instance.level_circle.ToString(), GameContext.Instance.level_score.ToString());
            Revive();
        }
    }

    void OnScoreChange(string key, int oldValue, int newValue, params object[] messages)
    {
        this.lbScore.text = newValue.ToString();
    }

    void OnCircleChange(string key, int oldValue, int newValue, params object[] messages)
    {
        this.lbCircle.text = "ROAD " + newValue;
    }

    public void ResetUI()
    {
        this.time = 0f;
        bgBest.SetActive(true);
        btnReviveVideoAD.SetActive(true);
        lbBest.gameObject.SetActive(true);
        this.lbBest.text = "" + GameContext.Instance.endless_best_score;
        if (!GlobalData.Instance.HasEndlessReward())
        {
            this.slider.gameObject.SetActive(false);
        }
        else
        {
            // Fraction of the way to the next endless reward, clamped to 0..1. Example: score 300
            // of 400 gives 0.75 with the car icon shown; 500 of 400 gives 1, the present shown as
            // obtained and the car hidden.
            this.slider.value = Mathf.Clamp01(GameContext.Instance.level_score * 1f / GlobalData.Instance.nextEndlessRewardScore);
            if (this.slider.value >= 1f)
            {
                SpriteSetter.SetPresentGet(this.iconPresent);
                iconCar.SetActive(false);
            }
            else
            {
                SpriteSetter.SetPresentUnGet(this.iconPresent);
                iconCar.SetActive(true);
            }
        }
        SetVideoRevive(DoodlePlatform.IsVideoAdsReady());
    }

    public override void ClickBackKey()
    {
		//空实现
    }

    /// <summary>
    /// Once time reaches duration this runs on every frame while the page stays active, each time
    /// disabling revive and opening the balance page.
    /// </summary>
    void Update()
    {
        time += Time.deltaTime;
        if (time >= duration)
        {
            SetVideoRevive(false);
            GoEndlessBalance();
        }

        UpdateProgress();
    }

    /// <summary>
    /// 更新进度条状态
    /// </summary>
    void UpdateProgress()
    {
        // Bar width falls linearly from 1 to 0, for example 0.5 at 2.5 s of 5. The bar is switched
        // off once the width computes to 0.
        progressStretch.relativeSize.x = 1 * (1 - time / duration);
        if (progressStretch.relativeSize.x == 0)
        {
            progressStretch.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// An unavailable revive grays the button, its label and its icon, and hides both parts of the
    /// countdown bar.
    /// </summary>
    void SetVideoRevive(bool available)
    {
        btn.color = available ? Color.white : Color.gray;
        lbRevive.color = available ? Color.white : Color.gray;
        icon.color = available ? Color.white : Color.gray;
        canVideoRevive = available;
        sliderBg.SetActive(available);
        sliderFore.SetActive(available);
 
    }

    void GoEndlessBalance()
    {
        UIManager.Instance.CloseAll();
        UIManager.Instance.Show("PageEndlessBalance", true);
    }

    void Revive()
    {
        GameManager.Instance.OnRevive();
        GameContext.Instance.revive_count ++;
    }
    
    public override void Show(params object[] messages)
    {
        base.Show(messages);
        UnityHandler.Instance.onVideoClosed.DelegateAdd(this.OnVideoClosed);
        ResetUI();
        Game.ScreenEffectManager.Gray();
        bgBlack.gameObject.SetActive(false);
        noThanks.SetActive(false);
        
        if (DoodlePlatform.IsVideoAdsReady())
        {
            OnVideoReady();
            // With an ad ready, the way out (the black backdrop, which leads to the balance page,
            // and "no thanks") appears only after a 3 s delay.
            Song.Async.Handler.Instance.HandleDelay((message) =>
            {
                bgBlack.gameObject.SetActive(true);
                noThanks.SetActive(true);
            }, 3);
        }
        else
        {
            bgBlack.gameObject.SetActive(true);
            noThanks.SetActive(true);
            GoEndlessBalance();
        }
        if (Release.openUIDebug)
        {
            UIManager.Instance.Show("FixedDebug");
        }
    }

    public override void Close()
    {
        base.Close();
        Game.ScreenEffectManager.Normal();
        // Restores the normal screen effect and drops both video callbacks.
        UnityHandler.Instance.onVideoReady.DelegateRemove(this.OnVideoReady);
        UnityHandler.Instance.onVideoClosed.DelegateRemove(this.OnVideoClosed);
    }

    public override void OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "bg_collider":
                GoEndlessBalance();
                break;
            case "btn_revive_video_AD":
            {
                if (canVideoRevive)
                {
                    // Pressed with 0.7 s or less remaining, the countdown is moved back 0.5 s.
                    // Example: time 4.5 of 5 becomes 4.0, leaving 1 s.
                    if (duration - time <= 0.7f)
                    {
                        time -= 0.5f;
                    }
                    DoodlePlatform.ShowVideoAds();
                }
                break;
            }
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

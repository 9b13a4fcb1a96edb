/*
 * Runs the page shown when a challenge level is won. Show marks the level complete, resets the
 * widgets and builds a DOTween sequence. If a classic reward applies, the progress slider fills,
 * the present icon switches to its got sprite and a pooled effect plays. The sequence then hands
 * off to AddSingleReward. AddSingleReward animates one pending reward and passes itself to
 * RewardManager.ShowRewardNoSideEffect as the callback, so each callback checks again for a next
 * reward. When none remain, the banner, the home button and the next button appear.
 * PlayPresentAnim is a separate preview of the present animation, reachable through Test.
 */
using UnityEngine;
using Song.Unity.UI;
using Song.Unity;
using DG.Tweening;
using Control;
using player.Util.ngui;
using Song.Doodle;
using jalriNor.Excel;
using jalriNor.Cs;
using System;
using UI;
using player.Util;
using Song.Unity.GameObjects;
using player.Util.particle;
using jalriNor.Unity.GameObjects;


public class PageChallengeWin : FullScreenUIForm
{
    private object levelConfig;

    GameObject btnHome;
    GameObject btnNext;
    /// <summary>
    /// Static, so shared by every instance; while true, OnClick ignores every button.
    /// </summary>
    public static bool frozeClick = false;

    private Transform gpPresent;
    private UISlider slider;
    private UISprite iconSliderPresent;
    private UIStretch stretchGold;
    private UILabel lbGoldNum;

    /// <summary>
    /// Taken from ObjectPoolMgr by the reward sequences; FreeLizi returns it to the pool and clears
    /// the field.
    /// </summary>
    private GameObject lizi;

    /// <summary>
    /// Killed and rebuilt in BeginReward so only one reveal sequence drives the slider.
    /// </summary>
    Sequence seqShowReward;

    /// <summary>
    /// Killed and rebuilt on each AddSingleReward call, one per pending reward.
    /// </summary>
    Sequence seqSingleReward;


    Transform iconShowPresent;

    public override void Awake()
    {
        base.Awake();

        // The banner stays off until AddSingleReward runs out of rewards and calls
        // DoodlePlatform.SetBanner(true).
        showBanner = false;
        Type.showType = UIFormShowType.ReverseChange;
        iconSliderPresent = transform.FindComponent<UISprite>("icon_present");
        iconShowPresent = transform.FindChildRecursive("container_icon_present");
        gpPresent = transform.FindChildRecursive("challenge_p1");
        slider = transform.FindComponent<UISlider>("challenge_p1");
        stretchGold = transform.FindComponent<UIStretch>("gp_reward_gold");
        // Looked up under stretchGold, so that panel must be found first.
        lbGoldNum = stretchGold.transform.FindComponent<UILabel>("revive_reward_count");
        btnHome = transform.FindChildRecursive("complete_01_anniu01").gameObject;
        btnNext = transform.FindChildRecursive("complete_01_anniu02").gameObject;
    }

    void Next()
    {
        // Any config that is not a ClassicLevel makes Next do nothing.
        if (levelConfig is ClassicLevel)
        {
            ClassicLevel lc = levelConfig as ClassicLevel;
            // Asks for the following index, e.g. levelIndex 4 requests 5; a null result falls back
            // to ReturnHome.
            ClassicLevel next = SingletonScript<GameModel>.Instance.GetClassicLevel(lc.levelIndex + 1);
            if(next!=null)
            {
                SingletonScript<GameManager>.Instance.StartChallengeLevel(next);
            }
            else
            {
                SingletonScript<GameManager>.Instance.ReturnHome();
            }
        }
    }

    public override void Show(params object[] messages)
    {
        base.Show(messages);
		if(messages.Length > 0)
		{
			levelConfig = messages[0];
            // The level is recorded as complete as soon as the page shows, before any reward
            // animation.
            DataManager.Instance.CompleteLevel(levelConfig);
        }
        // ResetUI runs first so the buttons stay hidden and the gold panel collapsed until the
        // rewards finish.
        ResetUI();
		BeginReward();
        Game.ScreenEffectManager.Gray();
    }

    private void BeginReward()
    {
        // A reopened page would otherwise leave the old sequence still writing to the same slider.
        if (seqShowReward != null)
        {
            seqShowReward.Kill();
            seqShowReward = null;
        }
        seqShowReward = DOTween.Sequence();
        if (Singleton<Game.GlobalData>.Instance.HasClassicReward())
        {
            slider.gameObject.SetActiveRecursively(true);
            slider.value = 0;
            // Pending rewards force the target to 1 so the bar fills completely. Example: progress
            // 0.4 with no rewards fills to 0.4 over one second, then AddSingleReward finds nothing
            // and shows the buttons.
            float cur = SingletonScript<GameModel>.Instance.GetRewardProgress("classic_complete_count");
            if(SingletonScript<RewardManager>.Instance.HasRewards())
            {
                cur = 1;
            }
            seqShowReward.Append(DOTween.To(value => 
            {
                slider.value = value;
            }, 0, cur, 1)).AppendInterval(0.1f);
            if (SingletonScript<RewardManager>.Instance.HasRewards())
            {
                seqShowReward
                    .AppendCallback(()=>
                    {
                        // With the target forced to 1, the tween ends at 1 and the icon switches
                        // to its got sprite.
                        if(slider.value>=1)
                            SpriteSetter.SetPresentGet(iconSliderPresent);
                    })
                    .AppendInterval(0.1f)
                    .AppendCallback(() =>
                    {
                        slider.gameObject.SetActive(false);
                    })
                    .AppendCallback(() =>
                    {
                        lizi = ObjectPoolMgr.Instance.GetObj("kaixiangzi");
                        lizi.transform.SetParentZero(iconShowPresent.transform.parent);
                        
                        lizi.Play();
                    });
            }
        }
        // Appended outside both checks, so it runs once whichever branch built the steps before
        // it.
        seqShowReward.AppendCallback(() =>
        {
            slider.gameObject.SetActive(false);
            AddSingleReward();
        });
    }

    public void AddSingleReward()
    {
        if(seqSingleReward!=null)
        {
            seqSingleReward.Kill();
            seqSingleReward = null;
        }
        if(SingletonScript<RewardManager>.Instance.HasRewards())
        {
            // Captured here for use in the closures below.
            object cur = SingletonScript<RewardManager>.Instance.PeekNextReward();
            // Per-reward timeline: 0.1 s wait, four 0.1 s scale pulses, five rotations totalling
            // 0.8 s, 0.1 s wait and a 0.1 s scale to 2, about 1.5 s before the icon hides.
            seqSingleReward = DOTween.Sequence().AppendCallback(() =>
                {
                    iconShowPresent.transform.localScale = Vector3.one;
                    iconShowPresent.gameObject.SetActiveRecursively(true);
                    stretchGold.gameObject.SetActive(false);
                })
                .AppendInterval(0.1f)
                .Append(iconShowPresent.DOScale(Vector3.one * 1.3f, 0.1f))
                .Append(iconShowPresent.DOScale(Vector3.one * 1f, 0.1f))
                .Append(iconShowPresent.DOScale(Vector3.one * 1.2f, 0.1f))
                .Append(iconShowPresent.DOScale(Vector3.one * 1f, 0.1f))
                .Append(iconShowPresent.transform.DOLocalRotate(new Vector3(0, 0, 20), 0.1f))
                .Append(iconShowPresent.transform.DOLocalRotate(new Vector3(0, 0, -20), 0.2f))
                .Append(iconShowPresent.transform.DOLocalRotate(new Vector3(0, 0, 20), 0.2f))
                .Append(iconShowPresent.transform.DOLocalRotate(new Vector3(0, 0, -20), 0.2f))
                .Append(iconShowPresent.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f))
                .AppendInterval(0.1f)
                .Append(iconShowPresent.transform.DOScale(Vector3.one * 2, 0.1f))
                .AppendCallback(() =>
                {
                    iconShowPresent.gameObject.SetActiveRecursively(false);
                });
            // For gold, the count is written now; the panel appears at Resize(2, 2) and stretches
            // to (2, 1) over 0.1 s before a 0.2 s pause.
            if(cur is GoldConfig)
            {
                lbGoldNum.text = (cur as GoldConfig).RewardCount.ToString();
                seqSingleReward.AppendCallback(() =>
                {
                    stretchGold.gameObject.SetActive(true);
                    stretchGold.Resize(2, 2);
                })
                .Append(stretchGold.DoStretch(2, 1, 0.1f))
                .AppendInterval(0.2f);
            }
            seqSingleReward.AppendCallback(()=>
            {
                // Keeps the gold panel visible only when the current reward is gold.
                stretchGold.gameObject.SetActive(cur is GoldConfig);
                // Passes AddSingleReward as the callback, so the next call checks HasRewards again
                // and either animates the next reward or takes the final branch.
                SingletonScript<RewardManager>.Instance.ShowRewardNoSideEffect(AddSingleReward);
            });
        }
        else
        {
            // Final state once no rewards remain: banner on, pooled effect returned, FixedCoin
            // form closed, gold panel hidden, both buttons shown.
            DoodlePlatform.SetBanner(true);
            FreeLizi();
            slider.gameObject.SetActive(false);
            SingletonScript<UIManager>.Instance.Close("FixedCoin");
            stretchGold.gameObject.SetActive(false);
            btnHome.SetActive(true);
            btnNext.SetActive(true);
        }
    }

    void ResetUI()
    {
        // Returns the widgets to their pre-reward state: present icon hidden, slider icon set to
        // its un-got sprite, buttons hidden, gold panel back to (1, 1) and hidden.
        iconShowPresent.SetActive(false);
        SpriteSetter.SetPresentUnGet(iconSliderPresent);
        btnHome.SetActive(false);
        btnNext.SetActive(false);
        stretchGold.Resize(1,1);
        stretchGold.gameObject.SetActive(false);
    }

    public Sequence PlayPresentAnim()
    {
        // Unlike BeginReward, it fills the bar to 1 with no reward checks and hides the slider's
        // foreground and background widgets, not the slider object. It does not call
        // AddSingleReward, so the buttons stay hidden.
        gpPresent.SetActive(true);
        slider.value = 0;
        btnHome.SetActive(false);
        btnNext.SetActive(false);
        stretchGold.gameObject.SetActive(false);
        lizi = null;
        seqShowReward = DOTween.Sequence()
            .Append(DOTween.To(value =>
            {
                slider.value = value;
            }, 0, 1, 1))
            .AppendInterval(0.1f)
            .AppendCallback(() =>
            {
                SpriteSetter.SetPresentGet(iconSliderPresent);
            })
             .AppendInterval(0.1f)
            .AppendCallback(() =>
            {
                slider.foregroundWidget.gameObject.SetActive(false);
                slider.backgroundWidget.gameObject.SetActive(false);
            })
            .AppendCallback(()=>
            {
                lizi = ObjectPoolMgr.Instance.GetObj("kaixiangzi");
                lizi.transform.SetParentZero(iconShowPresent.transform.parent);
                
                lizi.Play();
            })
            .Append(iconShowPresent.DOScale(Vector3.one*1.3f, 0.1f))
            .Append(iconShowPresent.DOScale(Vector3.one * 1f, 0.1f))
            .Append(iconShowPresent.DOScale(Vector3.one * 1.2f, 0.1f))
            .Append(iconShowPresent.DOScale(Vector3.one * 1f, 0.1f))
            .Append(iconShowPresent.transform.DOLocalRotate(new Vector3(0, 0, 20), 0.1f))
            .Append(iconShowPresent.transform.DOLocalRotate(new Vector3(0, 0, -20), 0.2f))
            .Append(iconShowPresent.transform.DOLocalRotate(new Vector3(0, 0, 20), 0.2f))
            .Append(iconShowPresent.transform.DOLocalRotate(new Vector3(0, 0, -20), 0.2f))
            .Append(iconShowPresent.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f))
            .AppendInterval(0.1f)
            .Append(iconShowPresent.transform.DOScale(Vector3.one * 2, 0.1f))
            .AppendCallback(()=>
            {
                iconShowPresent.gameObject.SetActive(false);
            });
        return seqShowReward;
    }

    /// <summary>
    /// The attribute lets this method run from the component's context menu in the Unity inspector.
    /// </summary>
    [ContextMenu("测试礼物动画")]
    public void Test()
    {
        ResetUI();
        PlayPresentAnim();
    }
    
    public override void ClickBackKey()
    {
    }
    public override void OnClick(GameObject go)
    {
        // Returns before any button is handled while the static freeze flag is set.
        if(frozeClick)
            return;
        switch (go.name)
        {
            case "complete_01_anniu01":
                // 闯关获胜，返回地图之间显示插屏广告
                SingletonScript<UnityHandler>.Instance.ShowIntervalAds(gameObject);

                SingletonScript<GameManager>.Instance.ReturnChallenge();
                break;
            
            case "complete_01_anniu02":
                // 闯关获胜，进入下一关之前显示插屏广告
                SingletonScript<UnityHandler>.Instance.ShowIntervalAds(gameObject);

                Next();
                break;
        }
    }
    public override void Close()
    {
        base.Close();
        SingletonScript<SoundManager>.Instance.StopSoundFade(SoundURL.FX_WIN);
        // Returns the pooled effect if the page closes mid-animation.
        FreeLizi();
        Game.ScreenEffectManager.Normal();
    }
    /// <summary>
    /// The null check makes repeat calls harmless, since both Close and the no-reward branch call
    /// this.
    /// </summary>
    void FreeLizi()
    {
        if(lizi!=null)
        {
            ObjectPoolMgr.Instance.ReleaseObj(lizi);
            lizi = null;
        }
    }
	public override void OnDrag(GameObject go, Vector2 delta)
	{}
	public override void OnPress(GameObject go, bool pressed)
	{}

	public override void OnHover(GameObject go, bool isOver)
	{}
}

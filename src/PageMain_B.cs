/*
 * Drives the main menu screen. Awake caches child widgets and builds a PresentManager for the
 * endless-reward progress strip. Show then refreshes the debug labels, the new-skin badge, the
 * race button and that strip, and afterwards follows exactly one pop-up branch in a fixed order of
 * precedence. OnClick maps button names to screens or game starts. Delayed pop-ups run through the
 * single DOTween sequence held in seq, which killSeq stops before a new one is built, before
 * leaving for a game or challenge, and on Close. The nested IconCircle draws one milestone circle
 * in whichever of three states PresentManager assigns it.
 */
using Control;
using DG.Tweening;
using Song.Doodle;
using Song.Unity;
using Song.Unity.UI;
using Song.Utils;
using System.Collections.Generic;
using jalriNor.Unity.GameObjects;
using UnityEngine;

public class PageMain_B : FullScreenUIForm
{
    Transform btnRace;

    Transform gpPresent;

    private GameObject btnAdTest;
    private GameObject skinNew;
    private Sequence seq;

    private UILabel lbSkinTrick;
    private UILabel lbLevelTrick;

    /// <summary>
    /// Keeps DlgRate to one opening per page instance; it is cleared as soon as the rate dialog is
    /// shown.
    /// </summary>
    private bool firstShowRate = true;
    /// <summary>
    /// Makes RewardManager.CheckRewards run only on the first Show of this instance.
    /// </summary>
    private bool checkReard;
    private PresentManager presentManager;

    public PageMain_B()
    {
    }

    public override void Awake()
    {
        base.Awake();
        this.Type.showType = UIFormShowType.Normal;

        this.skinNew = this.transform.Find("btn_equip/icon_new").gameObject;

        // PresentManager and gpPresent both wrap the same "present_progress" node.
        this.presentManager = new PresentManager(this.transform.FindChildRecursive("present_progress"));

        this.gpPresent = this.transform.FindChildRecursive("present_progress");

        this.lbSkinTrick = this.transform.FindComponent<UILabel>("btn_skin_trick");
        this.lbLevelTrick = this.transform.FindComponent<UILabel>("btn_level_trick");

        this.btnRace = this.gameObject.FindTheChildNode("btn_race_mode");

        this.btnAdTest = this.transform.Find("btn_ad_test").gameObject;
    }

    public override void ClickBackKey()
    {
        DoodlePlatform.onExitGame();
    }

    public override void OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "btn_daily":
                // The daily bonus needs server time; without it a network toast is shown instead
                // of the dialog.
                if (WSTimer.IsGetServerTime())
                {
                    UIManager.Instance.Show("DlgDailyBonus");
                }
                else 
                {
                    DoodlePlatform.Toast("Open your network to claim bonus");
                }
                break;
            case "btn_race_mode":
                {
                    // Stops any pending delayed pop-up so its callback cannot open a dialog over
                    // the race that is starting.
                    this.killSeq();
                    GameManager.Instance.StartRace();
                }
                break;
            case "btn_challenges":
                {
                    this.killSeq();
                    UIManager.Instance.Show("PageChallenge");
                    FlurryLogger.Instance.Buttom("challenge");
                }
                break;
            case "btn_setting":
                {
                    UIManager.Instance.Show("DlgSetting");
                }
                break;
            case "btn_equip":
                UIManager.Instance.Show("PageSkin");
                FlurryLogger.Instance.Buttom("skin");
                break;
            case "btn_ad_test":
                UIManager.Instance.Show("DlgAdTest");
                break;
            case "lbTapToStar":
            case "Main_bg":
                {
                    killSeq();
                    // Until the tutorial is finished, tapping to start closes every form and opens
                    // FixedTutor instead of starting a game.
                    if (!GameContext.Instance.IsTutorFinished())
                    {
                        UIManager.Instance.CloseAll();
                        UIManager.Instance.Show("FixedTutor");
                    }
                    else
                    {
                        GameManager.Instance.currentGameMode.ShowInGameUI();
                        GameManager.Instance.StartGame();
                    }
                    break;
                }
            case "btn_skin_trick":
                // The debug buttons flip static Release flags, and UpdateTrick redraws their
                // on/off labels.
                Release.unlockAllSkin = !Release.unlockAllSkin;
                this.UpdateTrick();
                break;
            case "btn_level_trick":
                {
                    Release.unlockAllLevel = !Release.unlockAllLevel;
                    this.UpdateTrick();
                }
                break;
        }
    }

    /// <summary>
    /// The two debug labels are visible only while Release.openUIDebug is set, and then read "skin:
    /// on/off" and "level: on/off".
    /// </summary>
    private void UpdateTrick()
    {
        this.lbSkinTrick.gameObject.SetActive(Release.openUIDebug);
        this.lbLevelTrick.gameObject.SetActive(Release.openUIDebug);
        if (Release.openUIDebug)
        {
            this.lbSkinTrick.text = $"skin: {(Release.unlockAllSkin ? "on" : "off")}";
            this.lbLevelTrick.text = $"level: {(Release.unlockAllLevel ? "on" : "off")}";
        }
    }

    public override void Show(params object[] messages)
    {
        base.Show(messages);
        this.UpdateTrick();

        this.skinNew.SetActive(GameModel.Instance.HasSkinUncheck());

        // When race mode is off the race button is hidden, and nothing in Show makes it visible
        // again.
        if (!Release.raceMode)
        {
            GameObjectHelper.UIHide(btnRace);
        }
        UIManager.Instance.Show("FixedCoin");

        if (!this.checkReard)
        {
            this.checkReard = true;
            RewardManager.Instance.CheckRewards();
        }

        this.presentManager.UpdateUI();

        // The daily bonus dialog takes precedence; unclaimed endless rewards and queued rewards
        // are only shown when it does not open, and the rate prompt (once per launch) and the
        // daily task pop only when none of these opens.
        if (GameContext.Instance.level_finish_count > 0 && DataManager.Instance.HasDailyBonus())
        {
            UIManager.Instance.Show("DlgDailyBonus");
        }
        else
        {
            // An unclaimed endless reward for the current endless_b_level is queued and shown at
            // once, ahead of any rewards already waiting.
            var claim = DBHelper.EndlessBHelper.GetUnClaimReward(GameContext.Instance.endless_b_level);
            if (claim != null)
            {
                RewardManager.Instance.Enqueue(claim);
                RewardManager.Instance.ShowRewardInstant();
            }
            else if (RewardManager.Instance.HasRewards())
            {
                SeqShowReward();
            }
            else if (this.firstShowRate && this.IsRateLoginCount())
            {
                this.firstShowRate = false;
                UIManager.Instance.Show("DlgRate");
            }
            else
            {
                this.PopDailyTask();
            }
        }
        
        this.btnAdTest.SetActive(DoodlePlatform.isOpenAdTest());
    }

    /// <summary>
    /// Static, so it is shared by every instance for the whole process. It holds the ids of daily
    /// tasks already popped, so a task pops at most once after the day's first pop.
    /// </summary>
    public static HashSet<string> showedTaskId = new HashSet<string>();

    /// <summary>
    /// Requires server time, at least one finished level and an unclaimed daily task. After a 0.2 s
    /// delay, the first pop of the day records last_task_pop_time and opens DlgDailyTask. Later
    /// pops open it only for a claimable task whose id is not yet in showedTaskId.
    /// </summary>
    void PopDailyTask()
    {
        if (WSTimer.IsGetServerTime() && GameContext.Instance.level_finish_count > 0
            && GameModel.Instance.HasDailyTaskUnClaim())
        {
            killSeq();
            this.seq = DOTween.Sequence().AppendInterval(0.2f).AppendCallback(() => 
                {
					if(!WSTimer.IsDailyTaskPoppedToday())
					{
						GameContext.Instance.last_task_pop_time = WSTimer.loginPlatTime;
						UIManager.Instance.Show("DlgDailyTask");
					}
					else
					{
						var dailyTask = GameModel.Instance.GetDailyTaskClaimableDay(showedTaskId);
						if (dailyTask != null && !showedTaskId.Contains(dailyTask.id))
						{
							showedTaskId.Add(dailyTask.id);
							UIManager.Instance.Show("DlgDailyTask");
						}
					}
                });
        }
    }

    /// <summary>
    /// After 0.2 s a queued reward is shown. Its callback shows another, and that callback calls
    /// Show again if the page is still active, so Show's precedence decides what comes next.
    /// </summary>
    void SeqShowReward()
    {
        killSeq();
        this.seq = DOTween.Sequence().AppendInterval(0.2f).AppendCallback(() =>
        {
            RewardManager.Instance.ShowRewardInstant(() =>
            {
                RewardManager.Instance.ShowRewardInstant(() =>
                {
                    if (this.gameObject.activeSelf)
                    {
                        this.Show();
                    }
                });
            });
        });
    }

    /// <summary>
    /// Killing the sequence keeps a pending AppendCallback from running; seq still references the
    /// killed tween afterwards.
    /// </summary>
    void killSeq()
    {
        if (seq != null)
        {
            this.seq.Kill();
        }
    }

    public override void Close()
    {
        base.Close();
        killSeq();
    }

    /// <summary>
    /// Returns false once rate_count reaches 5, and true when login_count equals a milestone.
    /// Otherwise it counts the milestones reached; when that count is below rate_count, it sets
    /// rate_count to count minus one and returns true. Example: login_count 30, rate_count 3 gives
    /// count 2 (5 and 25), so rate_count becomes 1 and the result is true.
    /// </summary>
    public bool IsRateLoginCount()
    {
        if (GameContext.Instance.rate_count >= 5)
        {
            return false;
        }
        var milestones = new int[] { 5, 25, 100, 200, 500 };
        for (int i = 0; i < milestones.Length; i++)
        {
            if (GameContext.Instance.login_count == milestones[i])
            {
                return true;
            }
        }

        

        int reach = 0;
        for (int i = 0; i < milestones.Length; i++)
        {
            if (GameContext.Instance.login_count >= milestones[i])
            {
                reach ++;
            }
        }

        if (reach < GameContext.Instance.rate_count)
        {
            GameContext.Instance.rate_count = reach - 1;
            return true;
        }
        return false;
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

    /// <summary>
    /// Shows progress through a block of five consecutive endless_b levels, with one circle per
    /// level and a slider marking the current one.
    /// </summary>
    public class PresentManager
    {
        Transform gp;
        UISlider slider;
        /// <summary>
        /// Slider fill for each offset in the block: offset 0 is 0.1 and offset 4 is 0.9.
        /// </summary>
        float[] percent = new float[] { 0.1f, 0.3f, 0.5f, 0.7f, 0.9f };

        /// <summary>
        /// Filled from the children "icon_cirle_0" to "icon_cirle_4"; the index matches the offset
        /// in the block.
        /// </summary>
        IconCircle[] circles = new IconCircle[5];
        public PresentManager(Transform gp)
        {
            this.gp = gp;
            this.slider = gp.FindComponent<UISlider>("slider_bg");
            for (int i = 0; i < 5; i++)
            {
                circles[i] = new IconCircle(gp.FindChildRecursive(string.Format("icon_cirle_{0}", i)));
            }
        }

        public void UpdateUI()
        {
            int currentLevel = GameContext.Instance.endless_b_level;
            // Past the last reward level the whole progress group is hidden.
            if (currentLevel > DBHelper.EndlessBHelper.MaxRewardLevel)
            {
                GameObjectHelper.SetActive(gp, false, null);
                return;
            }
            int showLevel = DBHelper.EndlessBHelper.NextRewardLevel(currentLevel);
            int showBegin = DBHelper.EndlessBHelper.RewardLevelBegin(currentLevel);
            // The block from showBegin to showLevel inclusive must cover five levels to match the
            // five circles and percent entries. Example: begin 10, next 14, current 12 gives fill
            // 0.5, circles 0 and 1 claimed, circle 2 current with label 13, and circles 3 and 4
            // labelled 14 and 15.
            if (showLevel - showBegin != 4)
            {
                throw new System.Exception($"{showLevel - showBegin}, reward level gap must be 4");
            }
            slider.value = percent[currentLevel - showBegin];
            for (int i = showBegin; i <= showLevel; i++)
            {
                int index = i - showBegin;
                if (i == currentLevel)
                {
                    // Level numbers are shown 1-based, as i + 1.
                    circles[index].SetCurrent(i + 1);
                }
                else if (i < currentLevel)
                {
                    circles[index].SetClaimd();
                }
                else
                {
                    circles[index].SetUnReach(i + 1);
                }
            }
        }

    }

    /// <summary>
    /// Wraps a circle's own UISprite and the first UILabel found beneath it.
    /// </summary>
    class IconCircle
    {
        UISprite icon;
        UILabel lbLevel;
        public IconCircle(Transform gp)
        {
            icon = gp.GetComponent<UISprite>();
            lbLevel = gp.GetComponentInChildren<UILabel>();
        }

        /// <summary>
        /// Claimed circles hide their number and use the yellow filled sprite.
        /// </summary>
        public void SetClaimd()
        {
            lbLevel.gameObject.SetActive(false);
            icon.spriteName = "yuan1_huang";
        }

        public void SetCurrent(int level)
        {
            lbLevel.text = level.ToString();
            lbLevel.gameObject.SetActive(true);
            icon.spriteName = "yuan2_huang";
            // The current level's number is drawn in yellow; unreached numbers are drawn in gray.
            lbLevel.color = new Color(0.98039216f, 0.84705883f, 0f);
        }

        public void SetUnReach(int level)
        {
            lbLevel.text = level.ToString();
            lbLevel.gameObject.SetActive(true);
            icon.spriteName = "yuan3_hui";
            lbLevel.color = new Color(0.7882353f, 0.7882353f, 0.7882353f);
        }

    }
}

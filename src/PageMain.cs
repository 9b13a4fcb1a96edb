/*
 * Runs the main menu. Awake caches the buttons and labels. Show refreshes the debug toggles, the
 * new-skin badge, the race button and the coin bar, then either opens the daily bonus or, after a
 * 0.2 s delay, runs two chained reward displays. Clicks are routed by the clicked object's name to
 * dialogs, pages, race start, game start or the two debug toggles. The delayed reward sequence is
 * held in seq, and killSeq kills it whenever the page leaves for gameplay or closes, so its
 * callbacks do not fire over another screen.
 */
using Control;
using DG.Tweening;
using Song.Utils;
using UI;
using jalriNor.Unity.GameObjects;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using Object = UnityEngine.Object;

public class PageMain : FullScreenUIForm
{
    private Transform btnRace;
	private GameObject btnAdTest;

	public UILabel lbBestScore;

	public UILabel lbLevel;
	public UILabel lbSkin;
	private GameObject skinNew;
	private Sequence seq;

	private UILabel lbSkinTrick;
	private UILabel lbLevelTrick;

	private bool firstShowRate = true;

	private bool checkReard;
	public override void Awake()
    {
        base.Awake();
        this.Type.showType = UIFormShowType.Normal;
		skinNew = transform.Find("btn_equip/icon_new").gameObject;
		lbSkinTrick = transform.FindComponent<UILabel>("btn_skin_trick");
		lbLevelTrick = transform.FindComponent<UILabel>("btn_level_trick");
        btnRace = gameObject.FindTheChildNode("btn_race_mode");
        lbBestScore = gameObject.FindTheChildNode("lb_best_score").GetComponent<UILabel>();
		btnAdTest = transform.Find("btn_ad_test").gameObject;
		lbLevel = gameObject.FindTheChildNode("Label_jiangbei").GetComponent<UILabel>();
		lbSkin = gameObject.FindTheChildNode("Label_che").GetComponent<UILabel>();
	}

	public override void UpdateUI()
	{
		base.UpdateUI();
		lbBestScore.text = GameContext.Instance.endless_best_score.ToString();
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
				SingletonScript<UIManager>.Instance.Show("DlgDailyBonus");
				break;
            case "btn_race_mode":
				killSeq();
				SingletonScript<GameManager>.Instance.StartRace();
                break;
            case "btn_challenges":
				killSeq();
				SingletonScript<UIManager>.Instance.Show("PageChallenge");
				FlurryLogger.Instance.Buttom("challenge");
                break;
            case "btn_setting":
				SingletonScript<UIManager>.Instance.Show("DlgSetting");
                break;
			case "btn_equip":
				SingletonScript<UIManager>.Instance.Show("PageSkin");
				FlurryLogger.Instance.Buttom("skin");
                break;

			case "btn_ad_test":
				SingletonScript<UIManager>.Instance.Show("DlgAdTest");
                break;
			case "lbTapToStar":
			case "Main_bg":
				killSeq();
				// Until the tutorial is finished, the tap closes every form and opens the tutorial
				// instead. After that, the current mode's in-game UI is shown before the game
				// starts.
				if (GameContext.Instance.IsTutorFinished() == false)
                {
					SingletonScript<UIManager>.Instance.CloseAll();
					SingletonScript<UIManager>.Instance.Show("FixedTutor");
				}else
				{
					SingletonScript<GameManager>.Instance.currentGameMode.ShowInGameUI();
					SingletonScript<GameManager>.Instance.StartGame();
				}
				break;
			case "btn_skin_trick":
				// The debug toggles flip global unlock flags, then UpdateTrick redraws their
				// labels.
				Release.unlockAllSkin = !Release.unlockAllSkin;
				UpdateTrick();
				break;
			case "btn_level_trick":
				Release.unlockAllLevel = !Release.unlockAllLevel;
				UpdateTrick();
				break;
        }
    }

	private void UpdateTrick()
	{
		// Both toggle labels exist in every build, but they are visible only when UI debugging is
		// on.
		lbSkinTrick.gameObject.SetActive(Release.openUIDebug);
		lbLevelTrick.gameObject.SetActive(Release.openUIDebug);
		if (Release.openUIDebug)
        {
			lbSkinTrick.text = string.Format("skin: {0}", Release.unlockAllSkin ? "on" : "off");
			lbLevelTrick.text = string.Format("level: {0}", Release.unlockAllLevel ? "on" : "off");
		}
	}

    public override void Show(params object[] messages)
    {
		base.Show(messages);
		UpdateTrick();
		skinNew.SetActive(GameModel.Instance.HasSkinUncheck());
		if (Release.raceMode == false)
		{
			btnRace.UIHide();
		}

       
		SingletonScript<UIManager>.Instance.Show("FixedCoin");
		// This flag makes CheckRewards run only on the first Show of this page instance; later
		// calls to Show skip it.
		if (checkReard == false)
        {
			checkReard = true;
			SingletonScript<RewardManager>.Instance.CheckRewards();
		}


			// The daily bonus comes first once at least one level has been finished. Otherwise the
			// delayed reward sequence runs instead.
			if (GameContext.Instance.level_finish_count > 0 && DataManager.Instance.HasDailyBonus() == true)
            {
				SingletonScript<UIManager>.Instance.Show("DlgDailyBonus");
			}
			else
			{
				killSeq();
				// After 0.2 s, two reward displays run one after the other. The last callback runs
				// Show again if the page is still active, which checks the bonus and rewards once
				// more.
				seq = DOTween.Sequence().AppendInterval(0.2f).AppendCallback(() =>
				{
					SingletonScript<RewardManager>.Instance.ShowRewardInstant(() =>
					{
						SingletonScript<RewardManager>.Instance.ShowRewardInstant(() =>
						{
							if (this.gameObject.activeSelf == true)
							{
								Show();
							}
						});
					});
                });
			}

		btnAdTest.SetActive(DoodlePlatform.isOpenAdTest());
		
    }

	private void killSeq()
	{
		if (seq != null)
		{
			seq.Kill();
		}
	}

	public override void Close()
	{
		base.Close();
		// Killing the sequence on close stops its pending reward callbacks.
		killSeq();
	}

	public bool IsRateLoginCount()
	{
		// No prompt is allowed once rate_count reaches 5. Otherwise a login count of exactly 5,
		// 25, 100, 200 or 500 allows one.
		if (GameContext.Instance.rate_count >= 5)
			return false;

		int[] canShowRateCounts = new int[] { 5 ,25, 100, 200, 500 };
        for (int i = 0; i < canShowRateCounts.Length; i++)
        {
			if (GameContext.Instance.login_count == canShowRateCounts[i])
			{
				return true;
			}
		}


        // The number of thresholds already passed is compared with rate_count. For example, 30
        // logins pass 5 and 25, giving 2; with rate_count 3, the method sets rate_count to 1 and
        // returns true.
        int hasExceedCount = 0;
        for (int i = 0; i < canShowRateCounts.Length; i++)
        {
            if (GameContext.Instance.login_count >= canShowRateCounts[i])
            {
                hasExceedCount++;
            }
        }
        if (hasExceedCount < GameContext.Instance.rate_count)
        {
            GameContext.Instance.rate_count = hasExceedCount-1;
            return true;
        }
		
		return false;
	}

	#region IOnClick Members

	public override void OnDrag(GameObject go, Vector2 delta)
	{

	}

	public override void OnPress(GameObject go, bool pressed)
	{

	}

	public override void OnHover(GameObject go, bool isOver)
	{

	}

	#endregion

    private void ShowPendingRewards()
    {
        SingletonScript<RewardManager>.Instance.ShowRewardInstant(() =>
        {
            SingletonScript<RewardManager>.Instance.ShowRewardInstant(() =>
            {
                if (this.gameObject.activeSelf == true)
                {
                    Show();
                }
            });
        });
    }
}

/*
 * Drives the HUD for speed levels. Show fills in the target text from a SpeedLevel passed as the
 * first message, resets the page to its tap-to-start state, and shows the countdown only in time
 * mode. Tapping the background starts the game, and TapStart swaps the prompt for the score, which
 * the level_score listener keeps as score over mission score. Update refreshes the remaining-time
 * label about once a second.
 */
using Control;
using jalriNor.Excel;
using jalriNor.Unity.GameObjects;
using Song.Unity;
using Song.Unity.UI;
using Song.Utils;
using UnityEngine;

public class PageInGameSpeed : FullScreenUIForm
{
    public UILabel lbTarget;
    public UILabel lbCountDown;
    public UILabel lbScore;

	public GameObject btnStartBg;
	public GameObject goCountDown;
	public GameObject goScore;
	public GameObject goTap;

	float time = 0;

    public override void Awake()
    {
        base.Awake();
        this.showBanner = false;
        this.Type.showType = UIFormShowType.Normal;



        lbTarget = gameObject.FindTheChildNode("speed_level_target_score").GetComponent<UILabel>();
        lbCountDown = gameObject.FindTheChildNode("speed_level_count_down_time").GetComponent<UILabel>();
        lbScore = gameObject.FindTheChildNode("speed_level_score").GetComponent<UILabel>();
        btnStartBg = gameObject.FindTheChildNode("speed_level_bg").gameObject;
		goScore = gameObject.FindTheChildNode("speed_level_score").gameObject;
		goTap = gameObject.FindTheChildNode("speed_level_start").gameObject;
		goCountDown = gameObject.FindTheChildNode("speed_level_count_down").gameObject;
        GameContext.Instance.RegisterKvListener<int>("level_score", OnScoreChange);
    }

    private void OnDestroy()
    {
        GameContext.Instance.UnregisterKvListener<int>("level_score", OnScoreChange);
    }

    private void OnScoreChange(string key, int oldValue, int newValue, params object[] messages)
    {
		// The [ffff00] and [-] tags are NGUI colour markup that turn only the current score
		// yellow. A score of 12 out of 30 reads as a yellow 12 followed by /30.
		lbScore.text = "[ffff00]" + newValue + "[-]/" + SingletonScript<GameManager>.Instance.MissionScore;
    }

    public override void Show(params object[] messages)
    {
        base.Show(messages);
		DoodlePlatform.SetBanner(false);
        if (messages.Length > 0)
        {
            // Only the first message is read, and it is cast directly, so callers that pass
            // messages must put a SpeedLevel first. Its tip has its line breaks removed so it fits
            // on one label line.
            SpeedLevel sl = (SpeedLevel) messages[0];
            lbTarget.text = sl.tip.Replace("\n",string.Empty);
        }
		goScore.SetActive(false);
		goTap.SetActive(true);
		btnStartBg.SetActive(true);
		goCountDown.SetActive(SingletonScript<GameManager>.Instance.IsTimeMode());

		time = 0;
        // The countdown is drawn right away so it is not blank or stale until Update's first
        // one-second tick.
        UpdateTime();
        lbScore.text = "ROAD [ffff00]"+0 + "[-]/" + SingletonScript<GameManager>.Instance.MissionScore;

        if (Release.openUIDebug)
        {
            SingletonScript<UIManager>.Instance.Show("FixedDebug");
            SingletonScript<UIManager>.Instance.Show("FixedSkipLevel");
        }
    }

    void UpdateTime()
    {
        // Remaining time is mission time minus elapsed game time, and the long cast cuts it to a
        // whole number before formatting.
        lbCountDown.text = WSTimer.TickFormat((long)(SingletonScript<GameManager>.Instance.MissionTime - SingletonScript<GameManager>.Instance.GameTime), 2);
    }

    void Update()
    {
        time += Time.deltaTime;
        // Time builds up until a full second has passed. Resetting to 0 instead of subtracting
        // drops the overshoot, so ticks land a little later than exact seconds.
        if (time >= 1)
        {
            UpdateTime();
            time = 0;
        }

    }

    public override void OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "speed_level_bg":
                // The game starts before the HUD switches over, and TapStart also hides the
                // background so it cannot be tapped again.
                SingletonScript<GameManager>.Instance.StartGame();
				TapStart();
                break;
        }
    }

	/// <summary>
	/// Coming back to the front restores the score once the start prompt was tapped; before that
	/// the prompt stays, so the player can still start.
	/// </summary>
	public override void OnFront()
	{
		base.OnFront();
		if (!goTap.activeSelf)
		{
			TapStart();
		}
	}

	private void TapStart()
	{
		goTap.SetActive(false);
		goScore.SetActive(true);
		btnStartBg.SetActive(false);
		SingletonScript<UIManager>.Instance.Show("FixedScoreTextEffect");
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
}

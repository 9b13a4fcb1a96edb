/*
 * Drives the endless-mode HUD. Awake caches the labels, the reward slider and its icons, then
 * subscribes to GameContext's level_score, level_circle and gold_count values, and OnDestroy
 * removes the same three handlers. Each change rewrites its label. A score change also pulses the
 * score label and, while an endless reward exists, moves the slider toward the next reward score
 * and swaps in the present icon when the slider is full. Show resets the per-run visuals and fills
 * in the coin label, because the gold listener only reacts to later changes.
 */
using DG.Tweening;
using Game;
using Song.Utils;
using System;
using UI;
using UnityEngine;
using Song.Unity.UI;
using Song.Unity;
using jalriNor.Unity.GameObjects;
using Object = UnityEngine.Object;

public class PageInGameEndless : FullScreenUIForm
{
	public UILabel lbScore;
	public UILabel lbCircle;

	public UILabel lbCoin;
	private Transform gpCoin;

	private Sequence seqScoreScale;

	private UISlider slider;

	private UISprite iconPresent;

	private UISprite iconCar;

	private Transform gpReward;

	public override void Awake()
	{
		base.Awake();
		this.showBanner = false;
	    this.Type.showType = UIFormShowType.Normal;
        
		this.gpReward = this.transform.FindChildRecursive("game_jindu_01");
		// The slider must be found before the next two lookups, because they search only beneath
		// its transform.
		this.slider = this.transform.FindComponent<UISlider>("game_jindu_01");
		this.iconPresent = this.slider.transform.FindComponent<UISprite>("icon_present");
		this.iconCar = this.slider.transform.FindComponent<UISprite>("icon_car");
		this.gpCoin = this.gameObject.FindTheChildNode("gp_coin");
		lbScore = gameObject.FindTheChildNode("endless_level_score").GetComponent<UILabel>();
		lbCircle = gameObject.FindTheChildNode("endless_level_circle").GetComponent<UILabel>();
		lbCoin = gameObject.FindTheChildNode("lb_num_coin").GetComponent<UILabel>();

		GameContext.Instance.RegisterKvListener<int>("level_score", OnScoreChange);
		GameContext.Instance.RegisterKvListener<int>("level_circle", OnCircleChange);
		GameContext.Instance.RegisterKvListener<int>("gold_count", OnGoldChange);
	}

	private void OnGoldChange(string key, int oldValue, int newValue, params object[] messages)
	{
		this.lbCoin.text = newValue.ToString();
	}

	private void OnDestroy()
	{
		GameContext.Instance.UnregisterKvListener<int>("level_score", OnScoreChange);
		GameContext.Instance.UnregisterKvListener<int>("level_circle", OnCircleChange);
		GameContext.Instance.UnregisterKvListener<int>("gold_count", OnGoldChange);
	}

	private void OnScoreChange(string key, int oldValue, int newValue, params object[] messages)
	{
		// Killing without completing leaves the label at whatever scale the previous pulse
		// reached, and the new 1.2-then-1 pulse tweens from there, so fast score changes never run
		// two sequences on one transform.
		if (seqScoreScale != null)
		{
            seqScoreScale.Kill(false);
		}
		lbScore.text = newValue.ToString();
		seqScoreScale = DOTween.Sequence().Append(lbScore.transform.DOScale(1.2f, 0.1f)).Append(lbScore.transform.DOScale(1, 0.1f));
		
        if (GlobalData.Instance.HasEndlessReward())
        {
            // Progress is the score divided by the next reward score, clamped to 0..1. With a
            // target of 200, a score of 150 gives 0.75 and a score of 260 gives 1.
            slider.value = Mathf.Clamp01((newValue * 1f) / GlobalData.Instance.nextEndlessRewardScore);

            if (slider.value >= 1f)
            {
                iconCar.gameObject.SetActive(false);
                // The icon swap and pulse run only while the sprite name differs from "liwu".
                if(iconPresent.spriteName != "liwu")
                {
                    SpriteSetter.SetPresentGet(iconPresent);
                    TweenScale();
                }
            }
        }

	}

    /// <summary>
    /// Unity's ContextMenu attribute lets this pulse be run from the component's inspector menu.
    /// The sequence is six 0.1 s steps, 0.6 s in all, bouncing to 2, 1.7 and 1.4 and back to 1
    /// after each.
    /// </summary>
    [ContextMenu("礼物动画")]
    public void TweenScale()
    {
        DOTween.Sequence().Append(iconPresent.transform.DOScale(2, 0.1f)).Append(iconPresent.transform.DOScale(1, 0.1f)).Append(iconPresent.transform.DOScale(1.7f, 0.1f))
            .Append(iconPresent.transform.DOScale(1, 0.1f)).Append(iconPresent.transform.DOScale(1.4f, 0.1f))
            .Append(iconPresent.transform.DOScale(1, 0.1f));
    }

	private void OnCircleChange(string key, int oldValue, int newValue, params object[] messages)
	{
		// The circle value is shown with a "ROAD " prefix, so 3 reads "ROAD 3".
		lbCircle.text = "ROAD " + newValue.ToString();
	}

	public override void Show(params object[] messages)
	{
		base.Show(messages);
        // A mission score of 0 resets the present icon to its unearned sprite.
        if(SingletonScript<Control.GameManager>.Instance.MissionScore == 0)
        {
            SpriteSetter.SetPresentUnGet(iconPresent);
        }

		if (GlobalData.Instance.HasEndlessReward() == false)
        {
            gpReward.SetActive(false);
		}else
        {
            gpReward.gameObject.SetActiveRecursively(true);
		}
        gpCoin.SetActive(false);
		this.lbCoin.text = (GameContext.Instance.gold_count).ToString();
		SingletonScript<UIManager>.Instance.Show("FixedScoreTextEffect");
		SingletonScript<UIManager>.Instance.Show("FixedBtnPause");
        DoodlePlatform.SetBanner(false);

		if (Release.openUIDebug)
		{
			SingletonScript<UIManager>.Instance.Show("FixedDebug");
		}
	}

	public override void OnClick(GameObject go)
	{
		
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

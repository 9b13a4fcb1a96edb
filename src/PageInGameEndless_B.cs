/*
 * Drives the HUD for the level-based endless variant. Awake caches the level labels, the
 * next-level icon, the progress slider and the coin group, and listens to level_score, gold_count
 * and the EndlessB_Win message; OnDestroy removes all three. Every frame Update turns the car's
 * map index and its distance along the road into overall progress, broadcasts that value and shows
 * it on the slider. Show resets the slider and the level markers for a fresh run, and a win fills
 * the slider and lights the next-level marker.
 */
using DG.Tweening;
using Game;
using Song.Unity;
using Song.Unity.UI;
using Song.Utils;
using jalriNor.Unity.GameObjects;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class PageInGameEndless_B : FullScreenUIForm
{
	public UILabel lbScore;
	public UILabel lbCoin;

	private Transform gpCoin;

	private Sequence seqScoreScale;


	private UISlider slider;

	private UILabel lbCurLevel;
	private UILabel lbNextLevel;
	private UISprite iconNextLevel;


	public override void Awake()
	{
		base.Awake();
		this.showBanner = false;
		this.Type.showType = UIFormShowType.Normal;

		iconNextLevel = gameObject.FindComponent<UISprite>("challenge_cirle_2");
		lbCurLevel = gameObject.FindComponent<UILabel>("lb_cur_level");
		lbNextLevel = gameObject.FindComponent<UILabel>("lb_next_level");

		slider = gameObject.FindComponent<UISlider>("slider_bg");
		gpCoin = gameObject.FindTheChildNode("gp_coin");
		lbScore = gameObject.FindTheChildNode("endless_level_score").GetComponent<UILabel>();
		lbCoin = gameObject.FindTheChildNode("lb_num_coin").GetComponent<UILabel>();

		GameContext.Instance.RegisterKvListener<int>("level_score", OnScoreChange);
		GameContext.Instance.RegisterKvListener<int>("gold_count", OnGoldChange);
		MessageCenter.AddMsgListener("EndlessB_Win", OnEndlessBWin);
	}

	private void OnEndlessBWin(KeyValuesUpdate kv)
	{
		// Filling the slider and lighting the next-level marker together mark the target level as
		// reached.
		slider.value = 1f;
		SetNextLevelFinished(true);
	}

	private void OnGoldChange(string key, int oldValue, int newValue, params object[] messages)
	{
		this.lbCoin.text = newValue.ToString();
	}

	private void OnDestroy()
	{
		GameContext.Instance.UnregisterKvListener<int>("level_score", OnScoreChange);
		GameContext.Instance.UnregisterKvListener<int>("gold_count", OnGoldChange);
		MessageCenter.RemoveMsgListener("EndlessB_Win", OnEndlessBWin);
	}

	private void OnScoreChange(string key, int oldValue, int newValue, params object[] messages)
	{
		if (seqScoreScale != null)
		{
			seqScoreScale.Kill(false);
		}
		lbScore.text = newValue.ToString();
		seqScoreScale = DOTween.Sequence().Append(lbScore.transform.DOScale(1.2f, 0.1f)).Append(lbScore.transform.DOScale(1, 0.1f));
	}

	private void Update()
	{
		CarManager car = SingletonScript<Control.GameManager>.Instance.Car;
		var curLevelSection = car.curLevelSection;
		// On bridge sections the frame is skipped, so the slider and the broadcast keep the last
		// road value.
		if (curLevelSection.isBridge == true)
		{
			return;
		}

		// Each completed map is one equal share of the bar, plus the fraction of the current road
		// already driven. With 5 levels, mapIdx 2 and the car halfway along, this gives 2/5 + 1/5
		// × 0.5 = 0.5.
		slider.value = (car.mapIdx * 1f)/ GlobalData.Instance.endlessLevelCount + 1f/ GlobalData.Instance.endlessLevelCount * (car.follower.curDistance / car.follower.RoadDistance);
		float min = 0.04f;
		float max = 1f;
		// The broadcast carries the raw 0..1 progress. Only the slider gets the remap below, which
		// keeps a sliver of the bar visible at the start; for example 0.5 shows as 0.04 + 0.96 ×
		// 0.5 = 0.52.
		Song.Unity.MessageCenter.SendMessage("update_endless_b_progress", new KeyValuesUpdate("value", slider.value));
		slider.value = min + (max - min)*slider.value;
	}

	private void SetNextLevelFinished(bool finished)
	{
		if (finished == true)
		{
			iconNextLevel.spriteName = "yuan2_huang";
			// Yellow marks the next level as reached, and the grey in the other branch marks it as
			// still pending.
			lbNextLevel.color = new Color(250f/255f, 216f/255f, 0f);
		}else
		{
			iconNextLevel.spriteName = "yuan3_hui";
			lbNextLevel.color = new Color(201f/255f, 201f/255f, 201f/255f);
		}
	}

	public override void Show(params object[] messages)
	{
		base.Show(messages);
		SetNextLevelFinished(false);
		this.slider.value = 0;
		// Levels are shown one-based with two digits. An endless_b_level of 0 shows 01 and 02, and
		// 9 shows 10 and 11.
		lbCurLevel.text = string.Format("{0:D2}", GameContext.Instance.endless_b_level + 1);
		lbNextLevel.text = string.Format("{0:D2}", GameContext.Instance.endless_b_level + 2);
		gpCoin.SetActive(false);
		this.lbCoin.text = (GameContext.Instance.gold_count).ToString();
		SingletonScript<UIManager>.Instance.Show("FixedScoreTextEffect");
		SingletonScript<UIManager>.Instance.Show("FixedBtnPause");
		DoodlePlatform.SetBanner(false);

		if (Release.openUIDebug)
		{
			SingletonScript<UIManager>.Instance.Show("FixedDebug");
			SingletonScript<UIManager>.Instance.Show("FixedSkipLevel");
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

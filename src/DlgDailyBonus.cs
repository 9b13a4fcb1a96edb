/*
 * Daily bonus popup with six reward slots filled from the DailyBonus table. Awake builds a Bonus
 * view for each child named DailyAward_1 through DailyAward_6 and sets each slot's icon and count
 * from the matching table row. UpdateUI marks each slot as claimed, claimable or unavailable by
 * comparing its index with GameContext's claimed_count and daily_count. Closing the dialog, by
 * button or back key, grants every reward between those two counters, moves claimed_count forward
 * and then calls UIManager.Last. Gold goes to DataManager, and any other award is unlocked as a
 * car and queued on RewardManager.
 */
using System;
using System.Collections.Generic;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Excel;
using jalriNor.Unity.GameObjects;

public class DlgDailyBonus : PopUpUIForm
{
    private List<DailyBonus> dailyBonus = new List<DailyBonus>();
    /// <summary>
    /// The six slots are fixed, and InitUI reads dailyBonus[i] for each one, so the table must have
    /// at least six rows.
    /// </summary>
    private Bonus[] bonusItems = new Bonus[6];

    public override void Awake()
    {
        base.Awake();
        Type.showType = UIFormShowType.Normal;
        for (int i = 1; i <= 6; i++)
        {
            // Child DailyAward_1 becomes slot 0. The Bonus constructor throws if a child is
            // missing.
            bonusItems[i-1] = new Bonus(transform.FindChildRecursive(string.Format("DailyAward_{0}", i)),i - 1);
        }

        dailyBonus.Clear();

        // SelectAll supplies a new list that replaces the one cleared above.
        dailyBonus = GameModel.Instance.model.SelectAll<DailyBonus>();

        
        InitUI();
    }

    private void InitUI()
    {
        for (int i = 0; i < bonusItems.Length; i++)
        {
            bonusItems[i].Init(dailyBonus[i]);
        }
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        for (int i = 0; i < 6; i++)
        {
            // Example: with claimed_count 2 and daily_count 4, slots 0 and 1 show the tick, slots
            // 2 and 3 show the today highlight, and slots 4 and 5 show neither.
            if (i < GameContext.Instance.claimed_count)
            {
                bonusItems[i].SetClaimed();
            }

            else if (i < GameContext.Instance.daily_count)
            {
                bonusItems[i].SetClaimable();
            }

            else
            {
                bonusItems[i].SetUnAwalable();
            }
        }
    }

    void BtnClaimDaily()
    {
        // Example: claimed_count 2 and daily_count 4 grants rows 2 and 3. The bound on
        // dailyBonus.Count keeps the index inside the table when daily_count is larger. Nothing is
        // granted when daily_count is not above claimed_count.
        for (int i = GameContext.Instance.claimed_count; i < GameContext.Instance.daily_count && i < dailyBonus.Count; i++)
        {
            AddBonus(dailyBonus[i]);
        }

        // claimed_count advances to daily_count, or to the table size when daily_count is past
        // it, so the rewards granted above are not granted again.
        if(GameContext.Instance.daily_count <= dailyBonus.Count)
            GameContext.Instance.claimed_count = GameContext.Instance.daily_count;
        else
            GameContext.Instance.claimed_count = dailyBonus.Count;
        
        SingletonScript<UIManager>.Instance.Last();
    }

    /// <summary>
    /// Any awardType other than exactly "gold" is resolved with GetCar, marked unlocked, written
    /// back with model.Update and queued on RewardManager.
    /// </summary>
    private void AddBonus(DailyBonus dailyBonus)
    {
        // The award id is logged before the reward is granted.
        FlurryLogger.Instance.Daily_Bonus(dailyBonus.id);

        if (dailyBonus.awardType.Equals("gold"))
        {
            DataManager.Instance.AddGold(dailyBonus.count, null, true);
        }
        else
        {
            CarConfig car = SingletonScript<GameModel>.Instance.GetCar(dailyBonus.awardType);
            car.unlock = true;
            GameModel.Instance.model.Update(car);
            SingletonScript<RewardManager>.Instance.Enqueue(car);
        }
    }

    /// <summary>
    /// The back key claims the rewards too, so dismissing the dialog always runs the grant step.
    /// </summary>
    public override void ClickBackKey()
    {
        BtnClaimDaily();
    }

    public override void OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "btn_close":
            case "DailyAward_tanchuang_anniu":
                BtnClaimDaily();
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

    /// <summary>
    /// View of one reward slot. The constructor looks up its child objects once. Init sets the
    /// reward's look, and the three state methods switch only gpToday (the highlight) and gpTick
    /// (the claimed mark).
    /// </summary>
    class Bonus
    {
        private GameObject gpTick;
        private GameObject gpToday;
        private UILabel lbGoldNum0;
        private UILabel lbGoldNum1;
       
        private GameObject goGold;
        private GameObject lightGold;
        private UISprite iconSkin;

        private int day;  

        public Bonus(Transform gp,int day)
        {
            this.day = day;

            // A missing slot transform stops construction, and the message carries the zero-based
            // slot index.
            if(gp == null) throw(new Exception(string.Format("day {0} null",day)));

            lightGold = gp.FindChildRecursive("DailyAward_light").gameObject;
            gpTick = gp.FindChildRecursive("DailyAward_end").gameObject;
            gpToday = gp.FindChildRecursive("DailyAward_huang").gameObject;
            lbGoldNum0 = gp.FindComponent<UILabel>("DailyAward_Label_lan_gold");
            lbGoldNum1 = gp.FindComponent<UILabel>("DailyAward_Label_hong_gold");
            goGold = gp.FindChildRecursive("DailyAward_gold").gameObject;
            iconSkin = gp.FindComponent<UISprite>("DailyAward_car");
        }

        public void Init(DailyBonus bonus)
        {
            // Only an exact "gold" shows the coin graphics and counts. Any other type shows the
            // item icon instead.
            bool isGold = bonus.awardType.Equals("gold");
            iconSkin.gameObject.SetActive(!isGold);

            goGold.SetActive(isGold);
            lightGold.SetActive(isGold);
            lbGoldNum0.gameObject.SetActive(isGold);
            lbGoldNum1.gameObject.SetActive(isGold);
            // Both gold labels always show the same count.
            lbGoldNum1.text = lbGoldNum0.text = string.Format("{0}",bonus.count);

            if (!isGold)
            {
                // The id is checked for "car", then "road", then "tail". An id with none of these
                // keeps the sprite name it already had.
                if (bonus.awardType.Contains("car"))
                {
                    iconSkin.spriteName = SingletonScript<GameModel>.Instance.GetCar(bonus.awardType).iconName;
                }
                else if (bonus.awardType.Contains("road"))
                {
                    iconSkin.spriteName = SingletonScript<GameModel>.Instance.GetRoad(bonus.awardType).iconName;
                }
                else if (bonus.awardType.Contains("tail"))
                {
                    iconSkin.spriteName = SingletonScript<GameModel>.Instance.GetTail(bonus.awardType).iconName;
                }
            }
        }

        /// <summary>
        /// Claimed shows only the tick, claimable shows only the highlight, and unavailable shows
        /// neither.
        /// </summary>
        public void SetClaimed()
        {
            gpToday.SetActive(false);
            gpTick.SetActive(true);
        }

        public void SetClaimable()
        {
            gpToday.SetActive(true);
            gpTick.SetActive(false);
        }

        public void SetUnAwalable()
        {
            gpToday.SetActive(false);
            gpTick.SetActive(false);
        }

    }
}

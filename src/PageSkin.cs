/*
 * Drives a full-screen skin shop where the player browses, previews, buys and equips car skins and
 * road-tail skins. Awake loads every car and road-tail config, buckets each into unlock-type
 * groups and builds four nested helpers. TypeButtonSwitch picks the car or road tab, TableManager
 * pages through groups of item slots, SkinItem handles a single slot, and SkinInfoManager shows
 * the buy, used or unlock-progress panel while Show3DManager loads the 3D preview. Selecting a
 * slot flows from SkinItem through SkinInfoManager to Show3DManager. The static isTween flag and
 * the global frozeClick flag gate input while page slides or the back-key animation run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Game;
using yX;
using jalriNor.Cs;
using jalriNor.Excel;
using DBHelper;
using Car;
using Control;
using UI.UIForms;
using player.Util.ngui;
using Song.Doodle;
using Song.Unity;
using Song.Unity.UI;
using DG.Tweening;
using jalriNor.Unity.GameObjects;
using AnimationOrTween;

public class PageSkin : FullScreenUIForm
{
    /// <summary>
    /// True while TableManager is sliding between groups; it is set before the slide starts and
    /// cleared in the slide's last callback, and OnClick and ClickBackKey return early while it is
    /// set.
    /// </summary>
    public static bool isTween = false;
    public Camera skinCamera;
    /// <summary>
    /// DOTween sequence for the back-key car animation; it is killed before a new one is built so
    /// only one delayed callback is pending.
    /// </summary>
    private Sequence seqCarAnim;
    private GameObject btnRewardAd;
    private TypeButtonSwitch typeButtonSwitch;
    private SkinInfoManager skinInfoManager;
    private TableManager tableManager;
    private Show3DManager show3DManager;
    private List<List<object>> typeCar = new List<List<object>>();
    private List<List<object>> typeRoad = new List<List<object>>();
    private FixedBtnBack fixedBtnBack;
    /// <summary>
    /// Maps a config's type string to the index of its group in typeCar and typeRoad, so each group
    /// collects skins unlocked the same way.
    /// </summary>
    private Dictionary<string, int> type2Idx = new Dictionary<string, int>()
    {
        {"gold",0 },
        {"endless_best_score" ,1 },
        {"classic_complete_count",2 },
        {"level_finish_count",3 },
        {"login_finish_count",4 },
        {"revive_count",5 },
    };
    /// <summary>
    /// Tab labels for the car groups, kept parallel to typeCar by index; InitData removes a label
    /// whenever it removes the matching empty group.
    /// </summary>
    private List<string> carIdx2Type = new List<string>()
    { 
        "Gold" ,
        "Best Score" ,
        "Challenge", 
        "Game", 
        "Daily Reward" , 
        "Revive",
        "Task",
    };
    /// <summary>
    /// Tab labels for the road-tail groups, kept parallel to typeRoad by index in the same way as
    /// carIdx2Type.
    /// </summary>
    private List<string> roadIdx2Type = new List<string>()
    { 
        "Gold" ,
        "Best Score" ,
        "Challenge", 
        "Game", 
        "Daily Reward" , 
        "Revive" , 
    };

    /// <summary>
    /// Back navigation from this page returns to the main page.
    /// </summary>
    public override Song.Unity.UI.BaseUIForm LastPage
    {
        get { return SingletonScript<UIManager>.Instance.GetPage(UIConfig.PageMain); }
    }

    public override void Awake()
    {
        base.Awake();
        // Relabels index 1 before InitData runs, because the pruning in InitData shifts later
        // labels down and index 1 would no longer be the score group afterwards.
        carIdx2Type[1] = "Grade";
        roadIdx2Type[1] = "Grade";

        // Groups must exist before the helpers below are built, since TableManager later pages
        // through them.
        InitData();
        Type.showType = UIFormShowType.ReverseChange;
        showBanner = false;
        show3DManager = new Show3DManager(transform);
        btnRewardAd = transform.FindChildRecursive("btn_reward_ad").gameObject;
        typeButtonSwitch = new TypeButtonSwitch(transform.FindChildRecursive("type_switch"), SwitchCar, SwitchRoad);
        skinInfoManager = new SkinInfoManager(transform.FindChildRecursive("skin_info"), show3DManager);
        // Built last because it is handed the already created SkinInfoManager and
        // TypeButtonSwitch, which every SkinItem slot keeps a reference to.
        tableManager = new TableManager(transform.FindChildRecursive("list"), skinInfoManager, typeButtonSwitch);
        skinCamera = transform.FindComponent<Camera>("SkinCamera");
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Completes any page-slide tween and settles the scroll panel, so the list is not left
        // halfway through a slide after the app resumes.
        if (pauseStatus)
        {
            tableManager.ResetPanel();
        }
    }

    private void InitData()
    {
        // Six groups are created for roads, matching the six entries of type2Idx.
        for (int i = 0; i < 6; i++)
        {
            typeCar.Add(new List<object>());
            typeRoad.Add(new List<object>());
        }
        typeCar.Add(new List<object>());
        // Configs whose type is not a key of type2Idx are left out of every car group.
        List<CarConfig> carConfigs = SingletonScript<GameModel>.Instance.model.SelectAll<CarConfig>();
        for (int i = 0; i < carConfigs.Count; i++)
        {
            var config = carConfigs[i];
            if (type2Idx.ContainsKey(config.type))
            {
                typeCar[type2Idx[config.type]].Add(config);
            }
        }

        for (int i = 0; i < typeCar.Count; i++)
        {
            // Orders each group by ascending sort value; for sorts 3 and 1 the comparer returns 2,
            // so the item with sort 1 comes first.
            typeCar[i].Sort((a, b) =>
            {
                return (a as CarConfig).sort - (b as CarConfig).sort;
            });
        }
        // Walks backwards so that RemoveAt does not shift indices still to be visited; for
        // example, if no car uses revive_count, both typeCar[5] and carIdx2Type[5] are removed and
        // labels stay aligned with groups.
        for (int i = typeCar.Count - 1; i >= 0; i--)
        {
            if (typeCar[i].Count == 0)
            {
                typeCar.RemoveAt(i);
                carIdx2Type.RemoveAt(i);
            }
        }

        List<RoadTailConfig> roadConfigs = SingletonScript<GameModel>.Instance.model.SelectAll<RoadTailConfig>();
        for (int i = 0; i < roadConfigs.Count; i++)
        {
            var config = roadConfigs[i];
            // Unlike the car loop there is no ContainsKey check, so every road-tail config type is
            // looked up directly in type2Idx.
            typeRoad[type2Idx[config.type]].Add(config);
        }

        for (int i = 0; i < typeRoad.Count; i++)
        {
            typeRoad[i].Sort((a, b) =>
            {
                return (a as RoadTailConfig).sort - (b as RoadTailConfig).sort;
            });
        }
        // Same backward pruning as for cars, keeping roadIdx2Type aligned with typeRoad.
        for (int i = typeRoad.Count - 1; i >= 0; i--)
        {
            if (typeRoad[i].Count == 0)
            {
                typeRoad.RemoveAt(i);
                roadIdx2Type.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Leaving the page freezes it and hides the skin camera, the navigation overlay and both 3D
    /// previews.
    /// </summary>
    public override void OnBack()
    {
        base.OnBack();

        Freeze();
        skinCamera.gameObject.SetActive(false);
        SingletonScript<UIManager>.Instance.Close("FixedSkinNavi");
        show3DManager.displayCar.SetCarActive(false);
        show3DManager.displayRoad.SetRoadActive(false);
    }

    public override void Show(params object[] messages)
    {
        // Fetched before anything below can call SwitchCar or SwitchRoad, both of which use
        // fixedBtnBack.
        fixedBtnBack = SingletonScript<UIManager>.Instance.GetPage<FixedBtnBack>(); 
        isTween = false;
        Singleton<GlobalData>.Instance.frozeClick = false;
        // Read before base.Show so it tells whether the page was closed beforehand; only then is
        // the list rebuilt on the car tab.
        bool first = IsClose();
        base.Show(messages);

        SingletonScript<UIManager>.Instance.Show("FixedCoin");
        SingletonScript<UIManager>.Instance.Show("FixedBtnBack");
        SingletonScript<UIManager>.Instance.Show("FixedSkinNavi");

        skinCamera.gameObject.SetActive(true);
        // The reward button is shown only when a video ad is ready; Update and OnVideoReady keep
        // it in step afterwards.
        btnRewardAd.SetActive(DoodlePlatform.IsVideoAdsReady());

        if (first)
        {
            // Setting isFirst lets ClickCar pass its guard even if the car tab was already active,
            // so the tab UI is reset on every fresh open.
            typeButtonSwitch.isFirst = true;
            typeButtonSwitch.ClickCar();
            SwitchCar();
            tableManager.SetInput(true);

            // On a return without a full close, only the preview of the active tab is reactivated
            // and the list is left as it was.
            show3DManager.displayCar.Run();
        }
        else if (typeButtonSwitch.isCar)
        {
            show3DManager.displayCar.SetCarActive(true);
        }
        else
        {
            show3DManager.displayRoad.SetRoadActive(true);
        }
        SingletonScript<LightManager>.Instance.SetSkin();
        typeButtonSwitch.UpdateIconNew();

        // Ad callbacks are attached on each Show and detached in Close, so they only fire while
        // this page is open.
        EventDelegateHelper.DelegateAdd(SingletonScript<UnityHandler>.Instance.onVideoReady, OnVideoReady);
        EventDelegateHelper.DelegateAdd(SingletonScript<UnityHandler>.Instance.onVideoClosed, OnVideoClosed);
        EventDelegateHelper.DelegateAdd(SingletonScript<UnityHandler>.Instance.onVideoSkipped, OnVideoSkip);
        // Refreshes the info panel for the item already held in SkinInfoManager, so unlock
        // progress reflects any change made while the page was hidden.
        skinInfoManager.RefreshStatus();
        DoodlePlatform.SetBanner(false);
    }

    /// <summary>
    /// Finds the group holding the equipped car and opens the table on that group; if none matches,
    /// group 0 is shown.
    /// </summary>
    private void SwitchCar()
    {
        fixedBtnBack.EnableSound(true);
        int selectIdx = 0;
        for (int i = 0; i < typeCar.Count; i++)
        {
            var configs = typeCar[i];
            for (int j = 0; j < configs.Count; j++)
            {
                CarConfig config = configs[j] as CarConfig;
                if (config.id == Singleton<GameContext>.Instance.car_config)
                {
                    selectIdx = i;
                    // The break leaves only the inner loop, so the outer loop still scans the
                    // remaining groups.
                    break;
                }
            }
        }
        tableManager.SetSkins(typeCar, selectIdx, carIdx2Type);
    }

    /// <summary>
    /// Road-tail counterpart of SwitchCar; a config matches only when both its road id and tail id
    /// equal the equipped ones.
    /// </summary>
    public void SwitchRoad()
    {
        fixedBtnBack.EnableSound(true);
        int selectIdx = 0;
        for (int i = 0; i < typeRoad.Count; i++)
        {
            var configs = typeRoad[i];
            for (int j = 0; j < configs.Count; j++)
            {
                RoadTailConfig config = configs[j] as RoadTailConfig;
                if (config.roadID == Singleton<GameContext>.Instance.road_config
                    && config.tailID == Singleton<GameContext>.Instance.tail_config)
                {
                    selectIdx = i;
                    break;
                }
            }
        }
        tableManager.SetSkins(typeRoad, selectIdx, roadIdx2Type);
    }

    public override void Close()
    {
        // Restores the play lighting and unhooks the ad callbacks added in Show.
        base.Close();
        SingletonScript<LightManager>.Instance.SetPlay();
        EventDelegateHelper.DelegateRemove(SingletonScript<UnityHandler>.Instance.onVideoReady, OnVideoReady);
        EventDelegateHelper.DelegateRemove(SingletonScript<UnityHandler>.Instance.onVideoClosed, OnVideoClosed);
        EventDelegateHelper.DelegateRemove(SingletonScript<UnityHandler>.Instance.onVideoSkipped, OnVideoSkip);
        isTween = false;
        SingletonScript<UIManager>.Instance.Close("FixedSkinNavi");
    }

    /// <summary>
    /// Runs every frame but only ever hides the reward button; showing it again is left to Show and
    /// OnVideoReady.
    /// </summary>
    void Update()
    {
        if (!DoodlePlatform.IsVideoAdsReady())
        {
            btnRewardAd.SetActive(false);
        }
    }

    private void OnVideoReady()
    {
        btnRewardAd.SetActive(DoodlePlatform.IsVideoAdsReady());
    }

    private void OnVideoSkip()
    {
        yX.Devs.Logger.D("OnVideoSkip");
        tableManager.ResetPanel();
        tableManager.scrollView.Reset();
    }

    /// <summary>
    /// Grants a fixed 50 gold after a watched video, then settles the scroll panel as OnVideoSkip
    /// does.
    /// </summary>
    private void OnVideoClosed()
    {
        yX.Devs.Logger.D("Skin2: add gold,  origin " + Singleton<GameContext>.Instance.gold_count);
        DataManager.Instance.AddGold(50, null, true);

        tableManager.ResetPanel();
        tableManager.scrollView.Reset();
    }

    /// <summary>
    /// Ignored during a page slide; on the road tab the base back behaviour runs immediately.
    /// </summary>
    public override void ClickBackKey()        //游戏中点击手机的返回键
    {
        if (isTween)
            return;

        if (typeButtonSwitch.isCar)
        {
            // Any earlier pending sequence is killed so its callback cannot fire twice.
            if (seqCarAnim != null)
            {
                seqCarAnim.Kill();
                seqCarAnim = null;
            }
            // Global clicks and slot colliders are disabled for the duration of the animation;
            // nothing in this method turns them back on.
            Singleton<GlobalData>.Instance.frozeClick = true;
            tableManager.SetInput(false);
            //设置车子变到华丽出现一帧
            show3DManager.displayCar.LoadCar(SingletonScript<GameModel>.Instance.GetCar(Singleton<GameContext>.Instance.car_config), true, "skin");
            show3DManager.displayCar.Run();

            // After half a second, CarAnimatorFunc's PaochuEnd is called.
            seqCarAnim = DOTween.Sequence()
                .AppendInterval(0.5f)
                .AppendCallback(delegate ()
                {
                    SingletonScript<CarAnimatorFunc>.Instance.PaochuEnd();
                });
        }
        else
        {
            base.ClickBackKey();
        }
    }

    public override void OnClick(GameObject go)
    {
        // Clicks are dropped while the global freeze is set or a page slide is running.
        if (Singleton<GlobalData>.Instance.frozeClick || isTween)
            return;

        switch (go.name)
        {
            case "btn_reward_ad":
                // Ad readiness is checked again at click time, since the button may still be
                // visible for a frame after an ad stops being ready.
                if (DoodlePlatform.IsVideoAdsReady())
                {
                    Singleton<FlurryLogger>.Instance.Buttom("video_ad_gold");
                    DoodlePlatform.ShowVideoAds();
                }
                break;

            case "btn_car":
                typeButtonSwitch.ClickCar();
                break;
            case "btn_road_tail":
                typeButtonSwitch.ClickRoad();
                break;
            case "btn_buy":
                skinInfoManager.BtnBuy();
                break;
        }
    }

    /// <summary>
    /// Horizontal drag accumulated on the list background since the last page change or direction
    /// reversal.
    /// </summary>
    private float moveWidth = 0;
    /// <summary>
    /// Page-change threshold measured after scaling the drag by Screen.width / 800.
    /// </summary>
    public float dragWidth = 80;
    public override void OnDrag(GameObject go, Vector2 delta)
    {
        switch (go.name)
        {
            case "list_bg":
                // A reversal of direction restarts the accumulation from the current delta, so a
                // back-and-forth wiggle does not add up.
                if (delta.x > 0 && moveWidth < 0 || delta.x < 0 && moveWidth > 0)
                {
                    moveWidth = delta.x;
                }
                else
                {
                    moveWidth += delta.x;           
                }
                // For example, with Screen.width 1600 an accumulated drag of 45 scales to 90,
                // which passes 80 and moves to the previous group; the counter then resets to
                // zero.
                if (moveWidth * Screen.width / 800 > dragWidth)
                {
                    tableManager.BtnLastPage();
                    moveWidth = 0;
                }
                if (moveWidth * Screen.width / 800 < -dragWidth)
                {
                    tableManager.BtnNextPage();
                    moveWidth = 0;
                }
                break;
        }
    }

    public void PrePage()
    {
        tableManager.BtnLastPage();
    }

    public void NextPage()
    {
        tableManager.BtnNextPage();
    }

    /// <summary>
    /// Holds the car/road tab state, updates the title and highlight, and calls the matching
    /// PageSkin switch callback.
    /// </summary>
    private class TypeButtonSwitch
    {
        private UILabel lbTitle;
        private GameObject iconCarChoose;
        private GameObject iconRoadChoose;
        private GameObject carNew;
        private GameObject roadNew;
        private System.Action switchCar;
        private System.Action switchRoad;

        public bool isCar;
        /// <summary>
        /// While true, the next ClickCar or ClickRoad runs even if that tab is already active; the
        /// first click clears it.
        /// </summary>
        public bool isFirst = true;

        public TypeButtonSwitch(Transform gp, System.Action switchCar, System.Action switchRoad)
        {
            this.switchCar = switchCar;
            this.switchRoad = switchRoad;
            lbTitle = gp.FindComponent<UILabel>("lb_title_skin");
            iconCarChoose = gp.FindChildRecursive("bg_choose_car").gameObject;
            iconRoadChoose = gp.FindChildRecursive("bg_choose_road").gameObject;
            carNew = gp.FindChildRecursive("icon_car_new").gameObject;
            roadNew = gp.FindChildRecursive("icon_road_new").gameObject;
        }

        public void ClickCar()
        {
            // Clicking the tab that is already active does nothing once the first click has
            // happened.
            if (!isFirst && isCar)
                return;
            isFirst = false;
            isCar = true;
            lbTitle.text = "CAR";
            iconCarChoose.SetActive(true);
            iconRoadChoose.SetActive(false);
            switchCar();
        }

        public void ClickRoad()
        {
            if (!isFirst && !isCar)
                return;
            isFirst = false;
            isCar = false;
            lbTitle.text = "ROAD";
            iconCarChoose.SetActive(false);
            iconRoadChoose.SetActive(true);
            switchRoad();
        }

        public void UpdateIconNew()
        {
            // Shows each tab's badge when the game model reports a config not yet checked for that
            // kind.
            carNew.SetActive(SingletonScript<GameModel>.Instance.HasCarUncheck());
            roadNew.SetActive(SingletonScript<GameModel>.Instance.HasRoadTailUncheck());
        }
    }

    /// <summary>
    /// Owns the two 3D preview components found under the page and shows exactly one of them for a
    /// selected config.
    /// </summary>
    private class Show3DManager
    {
        public DisplayCar displayCar;
        public DisplayRoad displayRoad;

        public Show3DManager(Transform root)
        {
            displayCar = root.GetComponentInChildren<DisplayCar>();
            displayRoad = root.GetComponentInChildren<DisplayRoad>();
        }
		public void Set3D(object config, ColorState carColor)
		{
			// Both previews are hidden and released before loading, so switching between a car and
			// a road never leaves the other model visible.
			displayCar.gameObject.SetActive(false);
			displayRoad.gameObject.SetActive(false);
			displayCar.Release();
			displayRoad.Release();
			if (config is CarConfig)
			{
				displayCar.gameObject.SetActive(true);
				// Any config that is not a CarConfig is treated as a RoadTailConfig.
				displayCar.LoadCar(config as CarConfig, false, "skin");
			}
			else
			{
				displayRoad.gameObject.SetActive(true);
				RoadTailConfig roadConfig = config as RoadTailConfig;
				// A road-tail preview is rendered with the currently equipped car and the colour
				// picked from the slot index.
				displayRoad.LoadRoadTail(roadConfig, SingletonScript<GameModel>.Instance.GetEquipCarConfig(),carColor);
			}
		}
    }

    /// <summary>
    /// Shows the state panel for the selected skin, which is one of used, buy-for-gold or
    /// unlock-progress, and performs gold purchases.
    /// </summary>
    private class SkinInfoManager
    {
        private GameObject gpBuy;
        private UILabel lbPrice;
        private GameObject gpUsed;

        private GameObject gpUnlockCondition;
        private UISlider slider;
        private UILabel lbUnlockNum;
        private UILabel lbUnlockDesc;
        private Show3DManager show3DManager;
        /// <summary>
        /// The currently selected config; TableManager.SetPage compares slot configs against it by
        /// reference to restore the highlight.
        /// </summary>
        public object config;
        /// <summary>
        /// Price or target count of the selected skin, stored by the private Select and used as the
        /// gold cost in BtnBuy.
        /// </summary>
        private int unlockCount;
        private string id;
        private SkinItem skinItem;
        private ColorState carColor;

        public SkinInfoManager(Transform gp, Show3DManager show3DManager)
        {
            this.show3DManager = show3DManager;
            gpBuy = gp.FindChildRecursive("btn_buy").gameObject;
            gpUsed = gp.FindChildRecursive("lb_used").gameObject;
            gpUnlockCondition = gp.FindChildRecursive("unlock_progress").gameObject;

            lbPrice = gpBuy.FindComponent<UILabel>("lb_price");
            lbUnlockNum = gpUnlockCondition.FindComponent<UILabel>("lb_unlock_num");
            lbUnlockDesc = gpUnlockCondition.FindComponent<UILabel>("lb_unlock_condition");

            slider = gpUnlockCondition.GetComponent<UISlider>();
        }

        public void BtnBuy()
        {
            // Because the && short-circuits, gold is deducted only for a skin that is still
            // locked, and the unlock is written only when AddGold returns true.
            if (!Release.IsSkinUnlock(config) && DataManager.Instance.AddGold(-unlockCount, null, true))
            {
                Singleton<FlurryLogger>.Instance.Gold_Spent(id);
                if (config is CarConfig)
                {
                    CarConfig carConfig = config as CarConfig;
                    // The bought skin is marked both unlocked and checked, so it gets no new
                    // badge, and the change is persisted through the model.
                    carConfig.unlock = true;
                    carConfig.isCheck = true;
                    SingletonScript<GameModel>.Instance.model.Update<CarConfig>(carConfig);
                    SingletonScript<UIManager>.Instance.Show("DlgNewSkinUnlock", config, carColor);
                }
                else
                {
                    RoadTailConfig roadConfig = config as RoadTailConfig;
                    roadConfig.unlock = true;
                    roadConfig.isCheck = true;
                    SingletonScript<GameModel>.Instance.model.Update<RoadTailConfig>(roadConfig);
                    SingletonScript<UIManager>.Instance.Show("DlgNewSkinUnlock", config, carColor);
                }
                // The slot icon is refreshed so the locked tint is removed straight away.
                skinItem.Refresh();
            }
            else
            {
                SingletonScript<UIManager>.Instance.Show("DlgNotEnoughGold");
            }
        }




        /// <summary>
        /// Hides all three panels so each Set method below ends with exactly one of them visible.
        /// </summary>
        private void HideAll()
        {
            gpBuy.SetActive(false);
            gpUsed.SetActive(false);
            gpUnlockCondition.SetActive(false);
        }

        /// <summary>
        /// Public entry from a slot click: it stores the slot, config and colour, loads the 3D
        /// preview, then picks the panel from the config's fields.
        /// </summary>
        public void Select(SkinItem skinItem, object config, ColorState carColor)
        {
            this.skinItem = skinItem;
            this.config = config;
            show3DManager.Set3D(config, carColor);
            this.carColor = carColor;
            if (config is CarConfig)
            {
                var carConfig = config as CarConfig;
                Select(carConfig.id, Release.IsSkinUnlock(carConfig), carConfig.type, carConfig.unlockCount, carConfig.unlockContext);
            }
            else
            {
                var roadConfig = config as RoadTailConfig;
                Select(roadConfig.id, Release.IsSkinUnlock(roadConfig), roadConfig.type, roadConfig.unlockCount, roadConfig.unlockContext);
            }
        }
        /// <summary>
        /// Re-runs the panel choice for the stored config without reloading the 3D preview.
        /// </summary>
        public void RefreshStatus()
        {
            if (config is CarConfig)
            {
                var carConfig = config as CarConfig;
                Select(carConfig.id, Release.IsSkinUnlock(carConfig), carConfig.type, carConfig.unlockCount, carConfig.unlockContext);
            }
            else
            {
                var roadConfig = config as RoadTailConfig;
                Select(roadConfig.id, Release.IsSkinUnlock(roadConfig), roadConfig.type, roadConfig.unlockCount, roadConfig.unlockContext);
            }
        }

        /// <summary>
        /// Unlocked skins show the used panel, gold skins show a price, endless-best-score skins
        /// track a level key, and every other type tracks its own type key.
        /// </summary>
        private void Select(string id, bool unlock, string unlockType, int unlockCount, string unlockDesc)
        {
            this.unlockCount = unlockCount;
            this.id = id;
            if (unlock)
            {
                SetUsed();
            }
            else if (unlockType == "gold")
            {
                SetGold(unlockCount);
            }
            else if (unlockType == "endless_best_score")
            {
                var reward = DBHelper.EndlessBHelper.GetCarRoad(id);
                // Progress for score skins is read from the endless_b_level preference, and the
                // target is the reward level plus one.
                SetCondition("endless_b_level", reward.level + 1,reward.UnlockContext);
            }
            else
            {
                SetCondition(unlockType, unlockCount,unlockDesc);
            }
        }

        public void SetUsed()
        {
            HideAll();
            gpUsed.SetActive(true);
        }

        public void SetGold(int gold)
        {
            HideAll();
            gpBuy.SetActive(true);
            lbPrice.text = gold.ToString();
        }

        public void SetCondition(string type, int unlockCount,string unlockDesc)
        {
            HideAll();
            // SetActiveRecursively re-enables every child, including the slider parts and count
            // label that the Task branch may have hidden earlier.
            gpUnlockCondition.SetActiveRecursively(true);
            if (Singleton<GameContext>.Instance.ContainsKvPref(type))
            {
                // For example, a stored value of 3 against a target of 10 shows 3/10 with the
                // current count in colour and sets the slider to 0.3.
                int cur = Singleton<GameContext>.Instance.GetKvPref<int>(type);
                lbUnlockDesc.text = GlobalData.DlgColorText(unlockDesc);
                lbUnlockNum.text = string.Format("[fedd00]{0}[-]/{1}", cur, unlockCount);
                slider.value = cur * 1.0f / unlockCount;
            }else if (type.Equals("Task")){
                lbUnlockDesc.text = GlobalData.DlgColorText(unlockDesc);
                slider.foregroundWidget.gameObject.SetActive(false);
                slider.backgroundWidget.gameObject.SetActive(false);
                // Any other type without a stored preference leaves the panel visible with
                // whatever text it held before.
                lbUnlockNum.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows one group of skins at a time in a scrollable grid of slot objects, slides between
    /// groups, and draws one page dot per group.
    /// </summary>
    private class TableManager
    {
        public UIScrollView scrollView;
        private SpringPanel springPanel;
        private UIAnchor panelAnchor;
        private GameObject scrollViewBak;
        private UICenterOnChild centerOnChild;
        private UITable table;
        private UILabel lbSkinType;
        private SkinInfoManager skinInfoManager;
        /// <summary>
        /// Index of the group currently shown; it wraps in both directions through the group list.
        /// </summary>
        private int idx = 0;
        private List<List<object>> list;
        private List<string> idx2Type;

        private List<SkinItem> listSkin = new List<SkinItem>();
        /// <summary>
        /// Seven page dots are found, one per possible group, which matches the seven car labels.
        /// </summary>
        private UISprite[] points = new UISprite[7];
        private UIAnchor[] pointsAnchor = new UIAnchor[7];

        public TableManager(Transform gp, SkinInfoManager skinInfoManager, TypeButtonSwitch typeButtonSwitch)
        {
            this.skinInfoManager = skinInfoManager;
            centerOnChild = gp.GetComponentInChildren<UICenterOnChild>();
            scrollView = gp.FindComponent<UIScrollView>("ScrollView");
            panelAnchor = scrollView.GetComponent<UIAnchor>();
            springPanel = scrollView.transform.GetComponent<SpringPanel>();
            scrollViewBak = gp.FindChildRecursive("container_bak").gameObject;
            table = scrollView.GetComponentInChildren<UITable>();
            lbSkinType = gp.FindComponent<UILabel>("lb_skin_title");
            // Slots are named 00, 01, 02 and so on; the search stops at the first missing name, so
            // the number of slots is however many consecutive names exist, up to 100.
            int count = 100;
            for (int i = 0; i < count; i++)
            {
                Transform slot = table.transform.Find(string.Format("{0:D2}", i));
                if (slot == null) 
                    break;
                listSkin.Add(new SkinItem(i, slot, UnChooseAll, skinInfoManager, typeButtonSwitch));
            }
            for (int i = 0; i <= 6; i++)
            {
                points[i] = gp.FindComponent<UISprite>("point" + i);
                pointsAnchor[i] = points[i].GetComponent<UIAnchor>();
            }
        }
        Sequence seq;
        public void ResetPanel()
        {
            // A slide still running is completed, so its last callback gives input back.
            seq.Kill(true);
            springPanel.enabled = false;
            panelAnchor.rePosition();
            scrollView.panel.clipOffset = Vector2.zero;
        }
        public void BtnNextPage()
        {
            if (Singleton<GlobalData>.Instance.frozeClick)
                return;
            PageSkin.isTween = true;
            do
            {
                // Steps forward with wrap-around and skips empty groups; with three groups, index
                // 2 goes to 0.
                idx = (idx + 1) % idx2Type.Count;
            } while (list[idx].Count == 0);
            TweenAnim(idx,-1);
        }

      public void BtnLastPage()
        {

            if (Singleton<GlobalData>.Instance.frozeClick)
                return;
            PageSkin.isTween = true;
            do
            {
                // Adding the count before the modulo keeps the result non-negative; with three
                // groups, index 0 goes to 2.
                idx = (idx - 1 + idx2Type.Count) % idx2Type.Count;
            } while (list[idx].Count == 0);
            // Sign 1 slides the old page to the right and brings the new one in from the left;
            // BtnNextPage uses -1 for the opposite direction.
            TweenAnim(idx,1);
        }

        /// <summary>
        /// Forces a widget redraw on each slot used by the current group after the slide has
        /// settled.
        /// </summary>
        public void SetAllInValidate()
        {
            for (int i = 0; i < listSkin.Count && i < list[idx].Count; i++)
            {
                listSkin[i].Invalidate();
            }
        }

        public void SetInput(bool enable)
        {
            for (int i = 0; i < list[idx].Count; i++)
            {
                listSkin[i].SetBoxCollider(enable);
            }
        }

        public void SetDragInput(bool enable)
        {
            // Covers at least nine slots, so the empty filler slots follow the same drag setting
            // as the filled ones.
            for (int i = 0; i < Mathf.Max(9, list[idx].Count); i++)
            {
                listSkin[i].SetDragEnable(enable);
            }
        }

        /// <summary>
        /// Slides the list's parent out by 350 units in 0.15 s, jumps it to the opposite side,
        /// swaps the page, waits 0.1 s, then slides back to x 0; input stays off throughout.
        /// </summary>
        private void TweenAnim(int idx, int sign)
        {
            float time = 0.15f;
            float move = 350;
            Transform target = scrollView.transform.parent;
            Vector3 origin = target.localPosition;
            // The rest position is forced to x 0, so an interrupted slide cannot leave a lasting
            // offset.
            origin.x = 0;
            Vector3 to = origin;
            to.x = move * sign;

            SetInput(false);

            UnChooseAll();
            // Any earlier slide is killed without completing before the new one starts.
            seq.Kill();
            seq = DOTween.Sequence()
                .Append(target.DOLocalMoveX(to.x, time))
                .AppendCallback(delegate ()
                {
                    // The page jumps to the mirrored offset, so it re-enters from the side
                    // opposite to where it left.
                    to.x *= -1;
                    target.localPosition = to;
                })
                .AppendCallback(delegate ()
                {
                    SetPage(idx);
                })
                .AppendInterval(0.1f)
                .Append(target.DOLocalMoveX(origin.x, time))
                .AppendCallback(delegate ()
                {
                    target.localPosition = origin;
                })
                .AppendCallback(delegate ()
                {
					ResetPanel();
                    table.Reposition();
                    scrollView.panel.Invalidate(true);
                    SetAllInValidate();
                    SetInput(true);
                    // The final callback restores input and clears PageSkin.isTween, ending the
                    // slide begun in BtnNextPage or BtnLastPage.
                    PageSkin.isTween = false;
                });
        }

        /// <summary>
        /// Replaces the groups, starting index and labels when switching tabs, then highlights and
        /// selects the equipped skin in that group.
        /// </summary>
        public void SetSkins(List<List<object>> list, int idx, List<string> idx2Type)
        {
            this.list = list;
            this.idx = idx;
            this.idx2Type = idx2Type;

            scrollViewBak.SetActive(false);
            SetPage(idx);
            ChooseUse();

        }

        public void SetPage(int idx)
        {
            // After filling the slots, any slot holding the selected config gets its highlight
            // back, since TweenAnim cleared all highlights.
            SetPage(list[idx], idx2Type[idx]);
            for (int i = 0; i < list[idx].Count; i++)
            {
                if (listSkin[i].config == skinInfoManager.config)
                {
                    listSkin[i].SetIconChoose(true);
                }
            }
        }

        /// <summary>
        /// Fills one slot per item and pads the grid with empty slots up to nine; slots beyond
        /// max(9, count) are hidden, so the hierarchy needs at least that many slots.
        /// </summary>
        private void SetPage<T>(List<T> list, string typeName)
        {
            lbSkinType.text = typeName.ToUpper();
            scrollView.Reset();
            for (int i = 0; i < list.Count; i++)
            {
                listSkin[i].SetActive(true);
                listSkin[i].SetBoxCollider(true);
                if (list[i] is RoadTailConfig)
                    listSkin[i].Set(list[i] as RoadTailConfig);
                else
                    listSkin[i].Set(list[i] as CarConfig);
                // Click-to-center is used only when the group has more than nine items.
                listSkin[i].centerOnClick.enabled = list.Count > 9;    
            }
            // Centering and dragging are enabled only for groups of more than six items.
            centerOnChild.enabled = list.Count > 6;
            SetDragInput(list.Count > 6);

            for (int i = list.Count; i < 9; i++)
            {
                listSkin[i].SetEmpty();
            }
            for (int i = Mathf.Max(9, list.Count); i < listSkin.Count; i++)
            {
                listSkin[i].SetActive(false);
            }
            scrollView.Reset();
            UpdatePoints();
        }

        /// <summary>
        /// Here list is the whole group list, so there is one dot per group, not per item.
        /// </summary>
        private void UpdatePoints()
        {
            float pointWidth =  0.03f;
            // Dots are centred around zero; for three groups the width is 0.06 and the offsets are
            // -0.03, 0 and 0.03.
            float totalWidth = (list.Count - 1) * pointWidth;
            float left = -totalWidth / 2;
            for (int i = 0; i < list.Count; i++)
            {
                points[i].gameObject.SetActive(true);
                float y = pointsAnchor[i].relativeOffset.y;
                pointsAnchor[i].RePosition(left + i * pointWidth, y);
                if (i == idx)
                {
                    // The dot of the current group gets a yellow tint and the others a dark teal.
                    points[i].color = new Color(255.0f / 255, 0.85f, 0 / 255, 255.0f / 255);
                }
                else
                {
                    points[i].color = new Color(49.0f / 255, 87.0f / 255, 96.0f / 255, 255.0f / 255);
                }
            }
            for (int i = list.Count; i < points.Length; i++)
            {
                points[i].gameObject.SetActive(false);
            }
        }

        public void UnChooseAll()
        {
            for (int i = 0; i < listSkin.Count; i++)
            {
                listSkin[i].UnChoose();
            }
        }
        /// <summary>
        /// Selects the equipped skin within the current group, or the first slot if the group does
        /// not contain it; BtnChoose then updates the info panel and 3D preview.
        /// </summary>
        public void ChooseUse()
        {
            List<object> list = this.list[idx];
            int selectIdx = 0;
            for (int j = 0; j < list.Count; j++)
            {
                object item = list[j];
                if (item is CarConfig)
                {
                    CarConfig config = item as CarConfig;
                    if (config.id == Singleton<GameContext>.Instance.car_config)
                    {
                        selectIdx = j;
                        break;
                    }
                }
                else
                {
                    RoadTailConfig config = item as RoadTailConfig;
                    if (config.roadID == Singleton<GameContext>.Instance.road_config
                        && config.tailID == Singleton<GameContext>.Instance.tail_config)
                    {
                        selectIdx = j;
                        break;
                    }
                }
            }
            listSkin[selectIdx].BtnChoose();
        }

    }

    /// <summary>
    /// Wraps one grid slot: it shows the icon, locked tint, new badge and highlight for its config
    /// and handles clicks on the slot.
    /// </summary>
    private class SkinItem
    {
        /// <summary>
        /// Slot position in the grid; it also decides the preview colour in BtnChoose.
        /// </summary>
        private int index;
        private GameObject root;
        private UIWidget rootWidget;
        private UISprite iconSkin;
        public object config;
        private System.Action unChooseAll;
        private SkinInfoManager skinInfoManager;
        public UICenterOnClick centerOnClick;
        private BoxCollider bc;
        private UIDragScrollView dragScrollView;
        private UISprite iconBg;
        private UISprite iconChoose;
        private UISprite iconNew;
        public bool isChoose = false;
        private UIAnchor chooseAnchor;
        private UIStretch chooseStretch;

        public SkinItem(int index, Transform gp, System.Action unChooseAll, SkinInfoManager skinInfoManager, TypeButtonSwitch typeButtonSwitch)
        {

            this.index = index;
            this.unChooseAll = unChooseAll;
            this.skinInfoManager = skinInfoManager;
            dragScrollView = gp.GetComponentInChildren<UIDragScrollView>();
            rootWidget = gp.GetComponent<UIWidget>();
            iconBg = gp.FindComponent<UISprite>("item");
            bc = gp.GetComponent<BoxCollider>();
            centerOnClick = gp.GetComponentInChildren<UICenterOnClick>();
            root = gp.gameObject;
            iconChoose = gp.FindComponent<UISprite>("choose");
            chooseAnchor = iconChoose.GetComponent<UIAnchor>();
            chooseStretch = iconChoose.GetComponent<UIStretch>();
            iconSkin = gp.FindComponent<UISprite>("icon");
            iconNew = gp.FindComponent<UISprite>("new");
            GameObjectHelper.AddButtonScript
           (
               gp.gameObject,
               delegate ()
               {
                   // A click is dropped while the global freeze is set or if this slot is already
                   // chosen, so repeated taps do not reload the preview.
                   if (Singleton<GlobalData>.Instance.frozeClick || isChoose)
                       return;
                   // Selection always previews the skin, but only an unlocked skin is equipped
                   // below.
                   BtnChoose();
                   if (config is CarConfig)
                   {
                       CarConfig carConfig = config as CarConfig;
                       if (Release.IsSkinUnlock(carConfig))
                       {
                           Singleton<GameContext>.Instance.car_config = carConfig.id;
                           // The first time an unlocked skin is equipped it is marked checked and
                           // persisted, which clears its own badge and may clear the tab badge.
                           if (!carConfig.isCheck)
                           {
                               carConfig.isCheck = true;
                               SingletonScript<GameModel>.Instance.model.Update<CarConfig>(carConfig);
                               typeButtonSwitch.UpdateIconNew();
                               Refresh();
                           }
                       }
                   }
                   else
                   {
                       RoadTailConfig roadConfig = config as RoadTailConfig;
                       if (Release.IsSkinUnlock(roadConfig))
                       {
                           // A road-tail skin equips a road id and a tail id together.
                           Singleton<GameContext>.Instance.road_config = roadConfig.roadID;
                           Singleton<GameContext>.Instance.tail_config = roadConfig.tailID;
                           if (!roadConfig.isCheck)
                           {
                               roadConfig.isCheck = true;
                               SingletonScript<GameModel>.Instance.model.Update<RoadTailConfig>(roadConfig);
                               typeButtonSwitch.UpdateIconNew();
                               Refresh();
                           }
                       }
                   }
               }
           );
        }

        public void SetIconChoose(bool active)
        {
            iconChoose.gameObject.SetActive(active);
            // The background sprite is marked dirty so the grid redraws after the highlight
            // toggles.
            iconBg.SetDirty();
            iconBg.Invalidate(true);
        }

        public void BtnChoose()
        {
            // Clears every slot first, so only one slot is highlighted at a time.
            unChooseAll();
            isChoose = true;
            SetIconChoose(true);
            ColorState carColor = ColorState.YELLOW;
            // Colour cycles by slot index: index 0 is yellow, 4 is red (4 % 3 = 1) and 5 is blue
            // (5 % 3 = 2).
            if (index % 3 == 1)
            {
                carColor = ColorState.RED;
            }
            else if (index % 3 == 2)
            {
                carColor = ColorState.BLUE;
            }
            skinInfoManager.Select(this, config, carColor);
        }

        public void UnChoose()
        {
            isChoose = false;
            SetIconChoose(false);
        }

        public void Set(RoadTailConfig config)
        {
            this.config = config;
            Set(config.iconName, Release.IsSkinUnlock(config), config.isCheck);
        }

        public void Set(CarConfig config)
        {
            this.config = config;
            Set(config.iconName, Release.IsSkinUnlock(config), config.isCheck);
        }

        /// <summary>
        /// Re-reads unlock and checked state from the stored config; empty slots with no config are
        /// skipped.
        /// </summary>
        public void Refresh()
        {
            if (config == null) return;
            if (config is CarConfig)
                Set(config as CarConfig);
            else
                Set(config as RoadTailConfig);
        }

        private void Set(string icon, bool isUnlock, bool isCheck)
        {
            iconSkin.spriteName = icon;
            // The new badge appears only on a skin that is unlocked but not yet checked.
            iconNew.gameObject.SetActive(isUnlock && !isCheck);
            SetIconChoose(isChoose);
            if (isUnlock)
            {
                iconSkin.color = Color.white;
            }
            else
            {
                // Locked skins are drawn as a black silhouette at 0.58 alpha.
                iconSkin.color = new Color(0, 0, 0, 0.58f);
            }
        }


        /// <summary>
        /// Keeps the slot active to hold its place in the nine-slot grid, but hides its art and
        /// makes it unclickable.
        /// </summary>
        public void SetEmpty()
        {
            root.SetActive(true);
            iconBg.gameObject.SetActive(false);
            SetBoxCollider(false);
        }

        public void SetActive(bool active)
        {
            root.SetActiveRecursively(active);
        }

        public void Invalidate()
        {
            rootWidget.Invalidate(true);
            rootWidget.SetDirty();
        }

        public void SetBoxCollider(bool enable)
        {
            // The collider is written only when its state actually changes.
            if (bc.enabled != enable)
            {
                bc.enabled = enable;
            }
        }

        public void SetDragEnable(bool enable)
        {
            dragScrollView.enabled = enable;
        }
    }
}

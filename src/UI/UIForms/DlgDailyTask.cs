/*
 * Runs the seven-day daily task popup. Each day row has a full layout (two counted tasks plus a
 * car reward) and a compact layout, built in Awake from three consecutive DailyTask entries.
 * Bridge and grade-win events add progress to matching tasks. RefreshList chooses which layout
 * each day shows, and after a short DOTween delay SetScrollViewOffset scrolls to the day that
 * needs attention. The nested Task, CarAward and ItemMin classes set their widget states from the
 * task flags. Unlocking a task runs through a video ad, with the static chooseTask and
 * chooseItemFull fields carrying the pending task to OnVideoClosed.
 */
using System;
using System.Collections.Generic;
using AnimationOrTween;
using DG.Tweening;
using Game;
using Sd.EventCenter;
using Song.Doodle;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Cs;
using yX.Devs;
using jalriNor.Excel;
using jalriNor.Unity.GameObjects;
using EventType = Sd.EventCenter.EventType;
using Logger = yX.Devs.Logger;
using Object = UnityEngine.Object;

namespace UI.UIForms
{
    public class DlgDailyTask : PopUpUIForm
    {
        public GameObject prefabFull;
        public GameObject prefabMin;
        private GameObject goFrame;

        //广告观看后需要的数据
        public static DailyTask chooseTask;

        /// <summary>
        /// Set by Task.BtnUnlock before the video is shown, and read by OnVideoClosed. Both statics
        /// must be set before a video closes while this dialog is listening.
        /// </summary>
        public static ItemFull chooseItemFull;

        //scrollView
        private UIScrollView scrollView;
        private UITable table;
        private SpringPanel springPanel;
        private UIAnchor anchorPanel;
        public List<ItemFull> itemFulls = new List<ItemFull>();
        public List<ItemMin> itemMins = new List<ItemMin>();
        /// <summary>
        /// Used by Show so the scroll view offset is reset, and the anchor disabled, only the first
        /// time the dialog opens.
        /// </summary>
        private bool isFirstShow = true;
        /// <summary>
        /// Holds the scroll sequence. Nothing in this class clears it, so SetScrollViewOffset
        /// scrolls at most once per dialog instance.
        /// </summary>
        Sequence seq = null;
        /// <summary>
        /// Per day, true when RefreshList shows the compact layout. SetScrollViewOffset uses it to
        /// pick which row height to add.
        /// </summary>
        bool[] isComplete = new bool[7];
        public override void Awake()
        {
            base.Awake();
            // These listeners feed OnDailyTask, so progress counts even while the popup is closed.
            EventCenter.AddListener(EventType.Bridges, OnCrossBridge);
            EventCenter.AddListener(EventType.Grade_Win, OnGradeWin);

            popAnim = false;
            scrollView = transform.GetComponentInChildren<UIScrollView>();
            anchorPanel = scrollView.GetComponent<UIAnchor>();
            springPanel = transform.GetComponentInChildren<SpringPanel>();
            goFrame = transform.FindChildRecursive("Dt_tanchuang").gameObject;
            table = transform.FindComponent<UITable>("Table");

            // Day i uses tasks i*3, i*3+1 and i*3+2. For example, day 2 uses tasks 6, 7 and 8, and
            // the third task of each day is the car reward. The "0_i" and "1_i" names mark the
            // full and compact rows of the same day.
            for (int i = 0; i < 7; i++)
            {
                GameObject full = Instantiate(prefabFull);
                GameObject min = Instantiate(prefabMin);
                full.transform.parent = table.transform;
                min.transform.parent = table.transform;
                UIStretch stretchFull = full.GetComponent<UIStretch>();
                stretchFull.container = goFrame;
                stretchFull.Resize();
                UIStretch stretchMin = min.GetComponent<UIStretch>();
                stretchMin.container = goFrame;
                stretchMin.Resize();
                full.name = string.Format("{0}_{1}", 0, i);
                min.name = string.Format("{0}_{1}", 1, i);
                DailyTask t1 = SingletonScript<GameModel>.Instance.GetDailyTask(i*3);
                DailyTask t2 = SingletonScript<GameModel>.Instance.GetDailyTask(i*3 + 1);
                DailyTask t3 = SingletonScript<GameModel>.Instance.GetDailyTask(i*3 + 2);
                itemFulls.Add(new ItemFull(full.transform, t1, t2, t3));
                itemMins.Add(new ItemMin(i, min.transform, t1, t2, t3));
            }
        }

        /// <summary>
        /// Stops the spring animation on any pause change, whether the app is pausing or resuming.
        /// </summary>
        void OnApplicationPause(bool pauseStatus)
        {
            springPanel.enabled = false;
        }

        void OnCrossBridge()
        {
            OnDailyTask("Bridges");
        }

        void OnGradeWin()
        {
            OnDailyTask("Grade_Win");
        }

        /// <summary>
        /// Only unclaimed, unlocked tasks of the given type move forward, one step per event.
        /// Progress stops at Target, so a task at 5/5 ignores further events. Each change is saved
        /// to the model right away.
        /// </summary>
        void OnDailyTask(string taskType)
        {
            List<DailyTask> tasks = SingletonScript<GameModel>.Instance.model.SelectAll<DailyTask>();
            for (int i = 0; i < tasks.Count; i++)
            {
                DailyTask task = tasks[i];
                if (!task.IsClaim && task.IsAvailable 
                    && task.Task.Equals(taskType) && task.NowValue < task.Target)
                {
                    task.NowValue++;
                    SingletonScript<GameModel>.Instance.model.Update(task);
                }
            }
        }

        public override void Show(params object[] messages)
        {
            base.Show(messages);
            if (isFirstShow)
            {
                isFirstShow = false;
                scrollView.ResetPanelOffset2TransPos();
                anchorPanel.enabled = false;
            }
            // Layouts are refreshed before the scroll position is worked out, because the offset
            // depends on isComplete.
            RefreshList();
            // This pairs with DelegateRemove in Close, so the video callback is only active while
            // the dialog is open.
            EventDelegateHelper.DelegateAdd(SingletonScript<UnityHandler>.Instance.onVideoClosed,
                OnVideoClosed, false);
            // Awake sets popAnim to false, so Show scrolls directly unless popAnim is changed
            // elsewhere. Otherwise OnPopAnimFinished does it after the pop animation.
            if (!popAnim)
            {
                SetScrollViewOffset();
            }
        }

        protected override void OnPopAnimFinished()
        {
            if (popAnim)
            {
                SetScrollViewOffset();
                table.Reposition();
            }
        }

        /// <summary>
        /// Chooses a target day index and scrolls the table so that day is at the top. With
        /// unclaimed tasks, idx is daily_task_count - 1 while the count is at most 7, and otherwise
        /// the first unclaimed day. A day with a claimable task overrides that choice. idx 0 leaves
        /// the view alone.
        /// </summary>
        void SetScrollViewOffset()
        {
            int idx = 0;
            if (SingletonScript<GameModel>.Instance.HasDailyTaskUnClaim())
            {
                if (Singleton<GameContext>.Instance.daily_task_count <= 7)
                {
                    idx = Singleton<GameContext>.Instance.daily_task_count - 1;
                }
                else
                {
                    idx = SingletonScript<GameModel>.Instance.GetDailyTaskFirstUnClaim();
                }
            }

            DailyTask task = SingletonScript<GameModel>.Instance.GetDailyTaskClaimableDay(null);
            if (task != null)
            {
                idx = task.Day;
            }

            Logger.D("show task idx: " + idx);
            if (idx != 0 && seq == null)
            {
                // The spring is stopped, the anchor placed once and then disabled, and the clip
                // offset zeroed, so the offset computed below is measured from the top.
                springPanel.enabled = false;
                anchorPanel.rePosition();
                anchorPanel.enabled = false;
                scrollView.panel.clipOffset = Vector2.zero;

                table.Reposition();
                // The callback runs 0.2 s after table.Reposition and reads the row heights then.
                seq = DOTween.Sequence().AppendInterval(0.2f)
                    .AppendCallback(delegate()
                    {
                        float offSet = 0;
                        // The heights of all rows above idx are added up, using the compact height
                        // for completed days. For example, with idx 2, a completed day 0 of height
                        // 100 and an open day 1 of height 300, the total is 400 - 52 = 348.
                        for (int i = 0; i < idx; i++)
                        {
                            if (isComplete[i])
                            {
                                offSet += itemMins[i].GetBoxColliderHeight();
                            }
                            else
                            {
                                offSet += itemFulls[i].GetBoxColliderHeight();
                            }
                        }
                        //line
                        offSet -= 26*idx;

                        Logger.D("offset : " + offSet);
                        // The clip offset and the local position move in opposite directions by
                        // the same amount, so the panel scrolls without moving its visible area.
                        scrollView.panel.clipOffset = new Vector2(0, -offSet);
                        scrollView.transform.localPosition = new Vector3(0, offSet, 0);
                    });
            }
        }

        /// <summary>
        /// The watched ad unlocks the task that BtnUnlock stored. The task is saved, its row is
        /// redrawn, and then all layouts are refreshed.
        /// </summary>
        void OnVideoClosed()
        {
            chooseTask.IsAvailable = true;
            SingletonScript<GameModel>.Instance.model.Update(chooseTask);
            chooseItemFull.Update();

            RefreshList();
        }


        /// <summary>
        /// Days below both 7 and daily_task_count show the compact finished layout once all three
        /// tasks are claimed, and the full layout otherwise. Later days show the compact layout
        /// without the finished mark. For example, with count 3, days 0 to 2 are checked and days 3
        /// to 6 are compact. All seven full rows are then updated, hidden ones included.
        /// </summary>
        public void RefreshList()
        {
            int i = 0;
            for (; i < 7 && i < Singleton<GameContext>.Instance.daily_task_count; i++)
            {
                if (itemMins[i].IsCompleted())
                {
                    isComplete[i] = true;
                    itemFulls[i].SetActive(false);
                    itemMins[i].SetComplete();
                }
                else
                {
                    isComplete[i] = false;
                    itemFulls[i].SetActive(true);
                    itemMins[i].SetActive(false);
                }
            }
            for (; i < 7; i++)
            {
                isComplete[i] = false;
                itemFulls[i].SetActive(false);
                itemMins[i].SetActive(true);
            }

            for (int j = 0; j < 7; j++)
            {
                itemFulls[j].Update();
            }
            table.Reposition();

        }


        public override void OnClick(GameObject go)
        {
            switch(go.name)
            {
                case "btn_close":
                    ClickBackKey();
                break;
                default:
                    break;
            }
        }

        public override void Close()
        {
            base.Close();
            EventDelegateHelper.DelegateRemove(SingletonScript<UnityHandler>.Instance.onVideoClosed,
                OnVideoClosed);
        }

        /// <summary>
        /// When closing, every task that is claimable at that moment has its id added to
        /// PageMain_B.showedTaskId.
        /// </summary>
        public override void ClickBackKey()
        {
            base.ClickBackKey();
            Logger.D("daily task close");
            List<DailyTask> tasks = SingletonScript<GameModel>.Instance.model.SelectAll<DailyTask>();
            for (int i = 0; i < tasks.Count; i++)
            {
                DailyTask task = tasks[i];
                if (Release.IsTaskClaimable(task))
                {
                    PageMain_B.showedTaskId.Add(task.id);
                }
            }
        }

        [Serializable]
        public class ItemFull
        {
            public UILabel lbDay;
            private Task task1;
            private Task task2;
            private CarAward carAward;
            private Transform gp;
            private BoxCollider bc;
            public ItemFull(Transform gp, DailyTask t1, DailyTask t2, DailyTask t3)
            {
                this.gp = gp;
                lbDay = gp.FindComponent<UILabel>("lb_day");
                bc = gp.GetComponent<BoxCollider>();
                lbDay.color = new Color(1, 1, 1, 0.5f);
                task1 = new Task(this, gp.Find("gp_1"), t1, 1);
                task2 = new Task(this, gp.Find("gp_2"), t2, 2);
                carAward = new CarAward(this, gp.Find("gp_3"), t1, t2, t3);
                lbDay.text = t1.TaskName;
            }

            public float GetBoxColliderHeight()
            {
                return bc.size.y;
            }

            public void SetActive(bool active)
            {
                GameObjectHelper.SetActive(gp, active, null);
            }

            /// <summary>
            /// Redraws all three parts. The claim handlers call this so the car reward can change
            /// state as soon as both tasks are claimed.
            /// </summary>
            public void Update()
            {
                task1.UpdateUI();
                task2.UpdateUI();
                carAward.UpdateUI();
            }

        }

        /// <summary>
        /// Draws one counted task. UIControll.Number selects the state: 0 current, 1 completed, 2
        /// locked.
        /// </summary>
        class Task
        {
            private Game.UIControll controll;
            private UILabel lbDesc;
            private UILabel lbProgressNum;
            private UILabel lbGoldNum;
            private UISlider slider;
            private DailyTask task;
            private string strDesc;
            private int idx;
            private GameObject unComplete;
            private GameObject completed;
            private ItemFull itemFull;
            private UIButton btnClaim;
            private UIButtonScale btnScale;
            private BoxCollider bc;
            public Task(ItemFull full, Transform gp, DailyTask task, int idx)
            {
                itemFull = full;
                this.idx = idx;
                this.task = task;
                unComplete = gp.FindChildRecursive("icon_uncomplete").gameObject;
                completed = gp.FindChildRecursive("icon_completed").gameObject;

                controll = gp.GetComponentInChildren<Game.UIControll>();
                var btn = gp.FindChildRecursive("btn");
                btnClaim = GameObjectHelper.AddButtonScript(btn.gameObject, BtnClaimGold, GameObjectHelper.BtnType.Normal, true, true, true);
                btnScale = btnClaim.gameObject.GetComponent<UIButtonScale>();
                bc = btnClaim.gameObject.GetComponent<BoxCollider>();
                lbDesc = gp.FindComponent<UILabel>("lb_desc");
                lbGoldNum = gp.FindComponent<UILabel>("lb_gold_num");
                // Every task type other than "Grade_Win" gets the bridge text.
                strDesc = string.Format("{0}",
                    !task.Task.Equals("Grade_Win") ? "Drive Across Bridge" : "Pass Grade Games");
                slider = gp.FindComponent<UISlider>("gp_progress_bg");
                lbProgressNum = gp.FindComponent<UILabel>("lb_num");
                var unlock = gp.FindChildRecursive("btn_unlock_ad").gameObject;
                // The unlock button starts the video flow. The claim button's collider is switched
                // on and off by SetCurrent.
                GameObjectHelper.AddButtonScript(unlock, BtnUnlock, GameObjectHelper.BtnType.Normal, true, false, true);
            }

            void BtnClaimGold()
            {
                task.IsClaim = true;
                SingletonScript<GameModel>.Instance.model.Update(task);
                // Value is a string parsed as a float and then truncated, so "150.5" adds 150
                // gold.
                DataManager.Instance.AddGold((int) (float.Parse(task.Value)), null, true);
                // The event id counts days from 1, with the slot being Sort % 3 + 1. For example,
                // Day 0 with Sort 4 gives "day1-2".
                Singleton<FlurryLogger>.Instance.Task_Claim(string.Format("day{0}-{1}", task.Day + 1, task.Sort % 3 + 1));
                itemFull.Update();
            }

            void BtnUnlock()
            {
                DlgDailyTask.chooseTask = task;
                DlgDailyTask.chooseItemFull = itemFull;
                Singleton<FlurryLogger>.Instance.Buttom("video_ad_daily_task");
                DoodlePlatform.ShowVideoAds();
            }

            public void UpdateUI()
            {
                // The fill is clamped while the label clamps the count. For example, NowValue 7
                // with Target 5 fills the bar and shows 5/5.
                slider.value = Mathf.Clamp01(task.NowValue*1f/task.Target);
                lbProgressNum.text = string.Format("([ffdd00]{0}[-]/{1})", Mathf.Clamp(task.NowValue, 0, task.Target), task.Target);
                lbDesc.text = string.Format("{0}. {1}", idx, strDesc);
                lbDesc.color = new Color(1, 1, 1, 0.5f);
                // Full alpha is restored first, so only the completed and locked states end up
                // dimmed.
                SetContentAlpha(1);
                if (task.IsClaim)
                {
                    SetCompleted();
                }
                else
                {
                    // A task that is claimable counts as current even when IsAvailable is false.
                    if (task.IsAvailable || Release.IsTaskClaimable(task))
                    {
                        lbDesc.color = Color.white;
                        SetCurrent();
                    }
                    else
                    {
                        SetLock();
                    }
                }
            }

            void SetContentAlpha(float alpha)
            {
                slider.backgroundWidget.color = new Color(1, 1, 1, alpha);
                lbDesc.color = new Color(1, 1, 1, alpha);
            }

            public void SetCompleted()
            {
                controll.Number = (1);

                SetContentAlpha(0.5f);
            }

            public void SetCurrent()
            {
                controll.Number = (0);
                int val = (int)float.Parse(task.Value);
                // Only a claimable task enables the claim button's collider, so BtnClaimGold
                // cannot run before that. The two color tags tell the claimable and pending gold
                // amounts apart.
                if (Release.IsTaskClaimable(task))
                {
                    lbGoldNum.text = string.Format("[455e00]+{0}[-]", val);
                    completed.SetActive(true);
                    unComplete.SetActive(false);
                    bc.enabled = true;
                }
                else
                {
                    lbGoldNum.text = string.Format("[ffdd00]+{0}[-]", val);
                    completed.SetActive(false);
                    unComplete.SetActive(true);
                    bc.enabled = false;
                }
            }

            public void SetLock()
            {
                controll.Number = (2);
                SetContentAlpha(0.5f);
            }
        }

        /// <summary>
        /// Draws the third task's car reward. Its Number states differ from Task: 0 available, 1
        /// locked, 2 completed, 3 claimable.
        /// </summary>
        class CarAward
        {
            private Game.UIControll controll;

            UISprite iconCar;
            BoxCollider bc;
            ItemFull full;
            DailyTask task1;
            DailyTask task2;
            DailyTask task3;
            TweenScale tweenScale;
            public CarAward(ItemFull full, Transform gp, DailyTask t1, DailyTask t2, DailyTask t3)
            {
                this.full = full;
                task1 = t1;
                task2 = t2;
                task3 = t3;
                controll = gp.GetComponentInChildren<Game.UIControll>();
                iconCar = gp.FindComponent<UISprite>("che");
                tweenScale = iconCar.GetComponent<TweenScale>();
                // t3.Value is used as the car id both for the icon and when claiming.
                CarConfig carConfig = SingletonScript<GameModel>.Instance.GetCar(t3.Value);
                iconCar.spriteName = carConfig.iconName;
                GameObjectHelper.AddButtonScript(gp.gameObject, BtnClaimCar, GameObjectHelper.BtnType.Normal, true, false, true);
                bc = gp.GetComponent<BoxCollider>();
        
            }

            void BtnClaimCar()
            {
                // Claiming marks the third task claimed and unlocks the car, saving both. It then
                // opens DlgNewSkinUnlock, with YELLOW for car31 and BLUE for every other car.
                task3.IsClaim = true;
                SingletonScript<GameModel>.Instance.model.Update(task3);

                CarConfig carConfig = SingletonScript<GameModel>.Instance.GetCar(task3.Value);
                carConfig.unlock = true;
                SingletonScript<GameModel>.Instance.model.Update(carConfig);
                ColorState state = ColorState.BLUE;

                if (carConfig.id.Equals("car31"))
                {
                    state = ColorState.YELLOW;
                }
                SingletonScript<UIManager>.Instance.Show("DlgNewSkinUnlock", carConfig, state);

                Singleton<FlurryLogger>.Instance.Task_Claim(string.Format("day{0}-{1}", task3.Day+1, task3.Sort % 3 + 1));
                full.Update();
            }

            /// <summary>
            /// Each call first resets the collider, tween, scale and dim color. Then the first
            /// matching state wins: claimed, then both day tasks claimed, then both available, else
            /// locked. Only the claimable state enables the collider and the scale tween.
            /// </summary>
            public void UpdateUI()
            {
                bc.enabled = false;
                tweenScale.enabled = false;
                iconCar.transform.localScale = Vector3.one;
                iconCar.color = new Color(1, 1, 1, 0.5f);
                if (task3.IsClaim)
                {
                    SetCompleted();
                }
                else if (task1.IsClaim && task2.IsClaim)
                {
                    SetClaimable();
                }
                else if (task1.IsAvailable && task2.IsAvailable)
                {
                    SetAwailable();
                }
                else
                {
                    SetLock();
                }
            }

            private void SetAwailable()
            {
                controll.Number = (0);
                iconCar.color = Color.white;
            }

            private void SetClaimable()
            {
                tweenScale.enabled = true;
                bc.enabled = true;
                controll.Number = (3);
                iconCar.color = Color.white;
            }

            private void SetCompleted()
            {
                controll.Number = (2);
            }

            private void SetLock()
            {
                controll.Number = (1);
            }
        }


        [Serializable]
        public class ItemMin
        {
            Transform gp;
            public UISprite iconCar;
            private UILabel lbDay;
            private DailyTask task1;
            private DailyTask task2;
            private DailyTask task;
            GameObject gpComplete;
            int idx;
            private BoxCollider bc;
            public ItemMin(int idx, Transform gp, DailyTask t1, DailyTask t2, DailyTask task)
            {
                this.idx = idx;
                this.gp = gp;
                this.task = task;
                this.task1 = t1;
                this.task2 = t2;
                // GetComponentInChildren also checks the row object itself, so the first collider
                // found gives the height.
                bc = gp.GetComponentInChildren<BoxCollider>();
                gpComplete = gp.FindChildRecursive("gp_complete").gameObject;
                iconCar = gp.FindComponent<UISprite>("che");
                lbDay = gp.FindComponent<UILabel>("lb_day");
                lbDay.color = new Color(1, 1, 1, 0.5f);
                lbDay.text = task.TaskName;
                CarConfig carConfig = SingletonScript<GameModel>.Instance.GetCar(task.Value);
                iconCar.spriteName = carConfig.iconName;
            }

            public float GetBoxColliderHeight()
            {
                return bc.size.y;
            }

            public bool IsCompleted()
            {
                // A day counts as finished only when both counted tasks and the car reward are
                // claimed.
                return task1.IsClaim && task2.IsClaim && task.IsClaim;
            }

            /// <summary>
            /// Always hides the finished mark and renames the row "1_idx", even when hiding it.
            /// SetComplete uses the "0_idx" name.
            /// </summary>
            public void SetActive(bool active)
            {
                GameObjectHelper.SetActive(gp, active, null);
                gpComplete.SetActive(false);
                gp.name = string.Format("1_{0}", idx);
            }

            public void SetComplete()
            {
                GameObjectHelper.SetActive(gp, true, null);
                gpComplete.SetActive(true);
                gp.name = string.Format("0_{0}", idx);
            }
        }
    }
}

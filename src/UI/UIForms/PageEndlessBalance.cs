/*
 * Runs the result screen for an endless run: it records new bests, fills a progress bar toward the
 * next endless reward, and plays each pending reward in turn before paying the run's gold. Show
 * resets the UI and starts BeginReward. BeginReward may animate the bar and then always hands off
 * to AddSingleReward. AddSingleReward calls itself through RewardManager until no rewards remain,
 * and then pays gold once when goldClaimable is set. The retry button, which returns home, appears
 * only after that payout. Score and circle labels follow the shared "level_score" and
 * "level_circle" values through listeners that are registered in Awake and removed in OnDestroy.
 */
namespace UI.UIForms {
    using DG.Tweening;
    using player.Util.ngui;
    using Song.Doodle;
    using Song.Unity;
    using Song.Unity.GameObjects;
    using Song.Unity.UI;
    using jalriNor.Cs;
    using jalriNor.Devs;
    using jalriNor.Excel;
    using jalriNor.Unity.GameObjects;

    public class PageEndlessBalance : FullScreenUIForm {
        private UnityEngine.Transform iconRewardCoin;
        public UILabel lbGoldNum;

        public UILabel lbScore;
        public UILabel lbCircle;
        private bool goldClaimable;
        private bool isNewBest;
        private UnityEngine.GameObject gpGoldReward;
        private UIAnchor newScore;
        private UnityEngine.GameObject gpRetry;

        /// <summary>
        /// A static flag, so setting it blocks clicks on every instance of this page at once.
        /// </summary>
        public static bool frozeClick;

        private UnityEngine.Transform gpPresent;
        private UISlider slider;
        private UISprite iconSliderPresent;
        private UIStretch stretchGold;
        private UnityEngine.Transform iconShowPresent;
        private Sequence seqShowReward, seqSingleReward;
        private UnityEngine.GameObject lizi;

        public override void Awake() {
            base.Awake();
            showBanner = false;
            Type.showType = UIFormShowType.ReverseChange;
            this.iconShowPresent = this.transform.FindChildRecursive("icon_show_present");
            this.gpPresent = this.transform.Find("challenge_p1");
            this.slider = this.transform.FindComponent<UISlider>("challenge_p1");
            this.iconSliderPresent = this.transform.FindComponent<UISprite>("icon_present");
            this.stretchGold = this.transform.FindComponent<UIStretch>("gold_reward");
            this.iconRewardCoin = this.transform.FindChildRecursive("revive_reward_pic");
            this.gpRetry = this.gameObject.FindTheChildNode("btn_revive_retry").gameObject;
            lbScore = this.gameObject.FindComponent<UILabel>("label_revive_shuzi");
            lbCircle = this.gameObject.FindComponent<UILabel>("label_revive_quan");
            lbGoldNum = this.gameObject.FindComponent<UILabel>("revive_reward_count");
            gpGoldReward = this.gameObject.FindChildRecursive("gold_reward").gameObject;
            newScore = this.gameObject.FindChildRecursive("revive_new_best_score").gameObject.GetComponent<UIAnchor>();
            Singleton<GameContext>.Instance.RegisterKvListener<int>("level_score", OnScoreChange);
            Singleton<GameContext>.Instance.RegisterKvListener<int>("level_circle", OnCircleChange);
        }

        void OnDestroy() {
            Singleton<GameContext>.Instance.UnregisterKvListener<int>("level_score", OnScoreChange);
            Singleton<GameContext>.Instance.UnregisterKvListener<int>("level_circle", OnCircleChange);
        }

        void OnScoreChange(string key, int oldValue, int newValue, params object[] messages) {
            lbScore.text = newValue.ToString();
        }

        void OnCircleChange(string key, int oldValue, int newValue, params object[] messages) {
            // A circle value of 3 shows as "ROAD 3".
            lbCircle.text = "ROAD " + newValue;
        }

        public void ResetUI() {
            // Every reward element starts hidden, and the gold stretch goes back to 1 by 1, so a
            // reused page never shows the previous run's state.
            iconShowPresent.SetActive(false);
            gpRetry.SetActive(false);
            gpGoldReward.SetActive(false);
            newScore.gameObject.SetActive(false);
            slider.gameObject.SetActive(false);
            SpriteSetter.SetPresentUnGet(this.iconSliderPresent);
            this.stretchGold.Resize(1, 1);
            var isScoreBest = false;
            var isCircleBest = false;
            // A best is recorded only on a strictly higher score, so equalling the best leaves it
            // unchanged and shows no badge. The score best writes back at once and shows the
            // badge, while a circle best is recorded silently.
            if (Singleton<GameContext>.Instance.level_score > Singleton<GameContext>.Instance.endless_best_score) {
                isScoreBest = true;
                newScore.gameObject.SetActive(true);
                Singleton<GameContext>.Instance.endless_best_score = Singleton<GameContext>.Instance.level_score;
            }
            if (Singleton<GameContext>.Instance.level_circle > Singleton<GameContext>.Instance.endless_best_circle) {
                isCircleBest = true;
                Singleton<GameContext>.Instance.endless_best_circle = Singleton<GameContext>.Instance.level_circle;
            }
            // The win particle plays once even when both the score and the circle set new bests.
            if (isScoreBest || isCircleBest) {
                SingletonScript<Control.GameManager>.Instance.Car.apperance.WinParticle();
            }
            lbGoldNum.text = "+" + Singleton<Game.GlobalData>.Instance.getEndlessRewardCoin();
        }

        void BtnRetry() {
            SingletonScript<UnityHandler>.Instance.ShowIntervalAds(gameObject);
            SingletonScript<Control.GameManager>.Instance.ReturnHome();
        }

        public override void Show(params object[] messages) {
            base.Show(messages);
            // Both counters rise on every Show, whatever the outcome of the reward sequence.
            Singleton<GameContext>.Instance.level_finish_count++;
            ResetUI();
            Game.ScreenEffectManager.Gray();
            SingletonScript<UIManager>.Instance.Show("FixedCoin");
            if (Release.openUIDebug)
                SingletonScript<UIManager>.Instance.Show("FixedDebug");
            if (messages.Length > 0) {
                // Any message at all enables the gold payout, and AddSingleReward clears the flag
                // once that payout is queued.
                goldClaimable = true;
            }
            Singleton<GameContext>.Instance.tutor_finished_count += 1;
            BeginReward();
        }

        void BeginReward() {
            // Kill(false) stops a running sequence without jumping it to its end, so its remaining
            // callbacks never fire.
            seqShowReward?.Kill(false);
            seqShowReward = DOTween.Sequence();
            if (Singleton<Game.GlobalData>.Instance.HasEndlessReward() && SingletonScript<RewardManager>.Instance.HasRewards()) {
                slider.gameObject.SetActiveRecursively(true);
                (this.slider.value) = 0;
                // Multiplying by 1.0f forces float division. For example, a score of 150 against
                // 200 gives 0.75, where integer division would give 0. The ratio can exceed 1, so
                // a score past the threshold fills the bar.
                var percent = Singleton<GameContext>.Instance.level_score * 1.0f / Singleton<Game.GlobalData>.Instance.nextEndlessRewardScore;
                seqShowReward.Append(DOTween.To((value) => this.slider.value = value, 0, percent, 1.0f)).AppendInterval(0.1f);
                seqShowReward.AppendCallback(() => {
                    // The present icon switches to its received sprite only when the tweened bar
                    // ended full.
                    if (slider.value >= 1.0f) {
                        SpriteSetter.SetPresentGet(iconSliderPresent);
                    }
                }).
                AppendInterval(0.1f)
                .AppendCallback(() => {
                    this.slider.gameObject.SetActive(false);
                })
                .AppendCallback(() => {
                    // The pooled object is kept in lizi so that FreeLizi can return it to the pool
                    // on Close.
                    lizi = SingletonScript<ObjectPoolMgr>.Instance.GetObj("kaixiangzi");
                    lizi.transform.SetParentZero(iconShowPresent.parent);
                    ParticleHelper.Play(lizi);
                });
            }
            // This callback is added whether or not the bar branch ran, so the reward chain always
            // starts once the bar, if any, has finished.
            seqShowReward.AppendCallback(() => {
                this.slider.gameObject.SetActive(false);
                AddSingleReward();
                
            });
        }

        public void AddSingleReward() {
            seqSingleReward?.Kill(false);
            // The field is cleared so that, when no rewards remain and no gold is claimable, no
            // stale sequence reference is left behind.
            seqSingleReward = null;
            if (SingletonScript<RewardManager>.Instance.HasRewards()) {
                // The reward is peeked and not taken here, so what leaves the queue depends on
                // RewardManager.
                var reward = SingletonScript<RewardManager>.Instance.PeekNextReward();
                // The present pops to 1.3 and then 1.2, wobbles between +20 and -20 degrees, and
                // is then scaled to 2 and hidden, which takes about 1.4 s in all.
                seqSingleReward = DOTween.Sequence().AppendCallback(() => {
                    this.iconShowPresent.transform.localScale = UnityEngine.Vector3.one;
                    this.iconShowPresent.gameObject.SetActive(true);
                    gpGoldReward.SetActive(false);
                }).AppendInterval(0.1f).Append(this.iconShowPresent.DOScale(UnityEngine.Vector3.one * 1.3f, 0.1f)).Append(this.iconShowPresent.DOScale(UnityEngine.Vector3.one * 1.0f, 0.1f)).Append(this.iconShowPresent.DOScale(UnityEngine.Vector3.one * 1.2f, 0.1f)).Append(this.iconShowPresent.DOScale(UnityEngine.Vector3.one * 1.0f, 0.1f))
                .Append(this.iconShowPresent.transform.DOLocalRotate(new UnityEngine.Vector3(0, 0, 20), 0.1f))
                .Append(this.iconShowPresent.transform.DOLocalRotate(new UnityEngine.Vector3(0, 0, -20), 0.2f))
                .Append(this.iconShowPresent.transform.DOLocalRotate(new UnityEngine.Vector3(0, 0, 20), 0.2f))
                .Append(this.iconShowPresent.transform.DOLocalRotate(new UnityEngine.Vector3(0, 0, -20), 0.2f))
                .Append(this.iconShowPresent.transform.DOLocalRotate(new UnityEngine.Vector3(0, 0, 0), 0.1f))
                .AppendInterval(0.1f).Append(this.iconShowPresent.transform.DOScale(UnityEngine.Vector3.one * 2, 0.1f))
                .AppendCallback(() => {
                    this.iconShowPresent.gameObject.SetActive(false);
                });
                if (reward is GoldConfig) {
                    // A gold reward starts its box at 2 by 2, shows the count, and then stretches
                    // to 2 by 1 over 0.1 s.
                    seqSingleReward.AppendCallback(() => {
                        this.stretchGold.gameObject.SetActive(true);
                        this.stretchGold.Resize(2, 2);
                        lbGoldNum.text = ((GoldConfig)reward).RewardCount.ToString();
                    }).Append(stretchGold.DoStretch(2, 1, 0.1f)).AppendInterval(0.2f);
                }
                seqSingleReward.AppendCallback(() => {
                            if (reward is GoldConfig) {
                                this.stretchGold.gameObject.SetActive(true);
                            } else {
                                this.stretchGold.gameObject.SetActive(false);
                            }
                        // AddSingleReward is passed as the callback, so the next reward starts
                        // only if and when RewardManager invokes it.
                        SingletonScript<RewardManager>.Instance.ShowRewardNoSideEffect(AddSingleReward);
                    });
            } else {
                if (goldClaimable) {
                    DoodlePlatform.SetBanner(true);
                    // The flag is cleared before the delay, so a repeat call cannot queue a second
                    // payout.
                    goldClaimable = false;
                    seqSingleReward = DOTween.Sequence().AppendCallback(() => {
                        gpGoldReward.SetActive(false);
                        lbGoldNum.text = Singleton<Game.GlobalData>.Instance.getEndlessRewardCoin().ToString();
                    }).AppendInterval(0.5f).AppendCallback(() => {
                        gpGoldReward.SetActive(true);
                        gpRetry.SetActive(true);
                        // The gold is added only after the 0.5 s delay, together with showing the
                        // retry button.
                        DataManager.Instance.AddGold(Singleton<Game.GlobalData>.Instance.getEndlessRewardCoin(), null, true);
                    });
                }
            }
        }

        public override void Close() {
            base.Close();
            // The pooled object goes back to the pool before the screen's gray effect is undone.
            FreeLizi();
            Game.ScreenEffectManager.Normal();
        }

        void FreeLizi() {
            if (lizi != null) {
                SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(lizi);
                lizi = null;
            }
        }

        public override void OnClick(UnityEngine.GameObject go) {
            if (frozeClick)
                return;
            switch (go.name) {
                case "btn_revive_retry":
                    BtnRetry();
                    break;
            }
        }

        public override void OnDrag(UnityEngine.GameObject go, UnityEngine.Vector2 delta) { }
        public override void OnPress(UnityEngine.GameObject go, bool pressed) { }
        public override void OnHover(UnityEngine.GameObject go, bool isOver) { }
        public override void ClickBackKey() { }
    }
}

/*
 * Shows the endless-mode win page: each Show adds a fixed 30 gold, reports the cleared level,
 * advances endless_b_level, grays the screen and broadcasts Grade_Win. The next button plays
 * interval ads and returns home, and Close restores the normal screen effect.
 */
namespace UI.UIForms {
    using DG.Tweening;
    using jalriNor.Cs;
    using Song.Doodle;
    using Song.Unity;
    using Sd.EventCenter;

    using Song.Unity.UI;
    using jalriNor.Unity.GameObjects;

    public class PageEndlessWin : FullScreenUIForm {
        public UILabel lbGoldNum;
        private Sequence seqShowReward, seqSingleReward;

        public override void Awake() {
            base.Awake();
            showBanner = false;
            Type.showType = UIFormShowType.ReverseChange;
            this.lbGoldNum = this.gameObject.FindComponent<UILabel>("revive_reward_count");
        }

        public override void Show(params object[] messages) {
            base.Show(messages);
            DoodlePlatform.SetBanner(true);
            var gold = 30;
            lbGoldNum.text = gold.ToString();
            DataManager.Instance.AddGold(gold, null, true);
            // The report happens before the increment, so it carries the level just cleared and
            // not the next one.
            Singleton<FlurryLogger>.Instance.Pass_Grade(Singleton<GameContext>.Instance.endless_b_level.ToString());
            Singleton<GameContext>.Instance.endless_b_level++;
            Game.ScreenEffectManager.Gray();
            Singleton<GameContext>.Instance.tutor_finished_count += 1;
            EventCenter.Broadcast(EventType.Grade_Win);
        }

        public override void Close() {
            base.Close();
            Game.ScreenEffectManager.Normal();
        }

        /// <summary>
        /// Empty, so the back key cannot leave this page before the next button is used.
        /// </summary>
        public override void ClickBackKey() { }

        public override void OnClick(UnityEngine.GameObject go) {
            switch (go.name) {
                case "btn_revive_next":
                    BtnRetry();
                    break;
            }
        }

        void BtnRetry() {
            SingletonScript<UnityHandler>.Instance.ShowIntervalAds(gameObject);
            SingletonScript<Control.GameManager>.Instance.ReturnHome();
        }
    }
}

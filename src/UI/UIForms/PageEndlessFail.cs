/*
 * Shows the endless-mode failure page: on Show it grays the screen and reports endless_b_level
 * through Die_Grade. Close restores the normal screen effect, and the retry button plays interval
 * ads and returns home. endless_b_level is left unchanged, so retrying replays the same level.
 */
namespace UI.UIForms {
    using DG.Tweening;
    using Song.Doodle;
    using Song.Unity;
    using Song.Unity.UI;
    using jalriNor.Cs;

    public class PageEndlessFail : FullScreenUIForm {
        public override void Awake() {
            base.Awake();
            showBanner = false;
            Type.showType = UIFormShowType.ReverseChange;
        }

        public override void OnClick(UnityEngine.GameObject go) {
            switch (go.name) {
                case "btn_revive_retry":
                    BtnRetry();
                    break;
            }

        }

        public override void Show(params object[] messages) {
            base.Show(messages);
            Game.ScreenEffectManager.Gray();
            Singleton<FlurryLogger>.Instance.Die_Grade(Singleton<GameContext>.Instance.endless_b_level.ToString());
        }

        public override void Close() {
            base.Close();
            Game.ScreenEffectManager.Normal();
        }

        void BtnRetry() {
            SingletonScript<UnityHandler>.Instance.ShowIntervalAds(gameObject);
            SingletonScript<Control.GameManager>.Instance.ReturnHome();
        }
    }
}

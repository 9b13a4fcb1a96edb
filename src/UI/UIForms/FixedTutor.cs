using UnityEngine;
using Song.Unity.UI;
using Control;

namespace UI.UIForms
{
    /// <summary>
    /// Tap-to-start overlay of the tutorial run, shown from the main page until the tutorial is
    /// finished. A tap on "tutor_bg" shows the mode's HUD and starts the run.
    /// </summary>
    public class FixedTutor : FixedUIForm
    {
        public override void Awake()
        {
            base.Awake();
            Type.showType = UIFormShowType.Normal;
        }

        public override void OnClick(GameObject go)
        {
            switch (go.name)
            {
                case "tutor_bg":
                    UIManager.Instance.Close(UIConfig.FixedTutor);
                    GameManager.Instance.currentGameMode.ShowInGameUI();
                    GameManager.Instance.StartGame();
                    break;
                default:
                    break;
            }
        }
    }
}

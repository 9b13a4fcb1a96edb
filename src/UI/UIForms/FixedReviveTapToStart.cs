using UnityEngine;
using Song.Unity.UI;
using Control;

namespace UI.UIForms
{
    /// <summary>
    /// Shown over the HUD after a revive; a tap on "tap_to_start_bg" restarts the run.
    /// </summary>
    public class FixedReviveTapToStart : FixedUIForm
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
                case "tap_to_start_bg":
                    UIManager.Instance.Close(UIConfig.FixedReviveTapToStart);
                    GameManager.Instance.ReviveStart();
                    break;
                default:
                    break;
            }
        }
    }
}

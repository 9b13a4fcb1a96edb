using UnityEngine;
using Song.Unity.UI;
using Control;

namespace UI.UIForms
{
    /// <summary>
    /// Debug button over the HUD (shown with Release.openUIDebug): "btn_skip_level" wins the
    /// current level at once.
    /// </summary>
    public class FixedSkipLevel : FixedUIForm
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
                case "btn_skip_level":
                    GameManager.Instance.OnWin();
                    break;
                default:
                    break;
            }
        }
    }
}

/*
 * Shows a fixed back button that forwards its click to UIManager.ClickBackKey, unless GlobalData's
 * frozeClick is set. EnableSound turns the click sound off or on, and Show turns it back on.
 */
using UnityEngine;
using Song.Unity.UI;
using Control;
using Song.Unity;
using jalriNor.Cs;
using jalriNor.Unity.GameObjects;

namespace UI.UIForms
{
    public class FixedBtnBack : FixedUIForm
    {
        private NGUIClick click;

        public void EnableSound(bool enable)
        {
            click.buttonSound = enable;
        }

        public override void Awake()
        {
            base.Awake();
            Type.showType = UIFormShowType.Normal;
            click = transform.FindComponent<NGUIClick>("btn_back");
        }

        public override void Show(params object[] messages)
        {
            base.Show(messages);
            // A sound turned off through EnableSound lasts only until the next Show.
            click.buttonSound = true;
        }

        public override void OnClick(GameObject go)
        {
            if (Game.GlobalData.Instance.frozeClick)
                return;

            switch (go.name)
            {
                case "btn_back":
                    UIManager.Instance.ClickBackKey();
                    break;
                default:
                    break;
            }
        }
    }
}

/*
 * Shows a fixed pause button whose click calls GameManager.OnPause.
 */
using UnityEngine;
using Song.Unity.UI;
using System;
using Control;
using Song.Unity;

namespace UI.UIForms
{
    public class FixedBtnPause : FixedUIForm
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
                case "btn_pause":
                    GameManager.Instance.OnPause();
                    break;
                default:
                    break;
            }
        }
    }
}

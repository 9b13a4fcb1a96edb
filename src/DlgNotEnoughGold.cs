/*
 * Shows a popup whose only button, "Popup_ok", runs ClickBackKey, so pressing it and pressing the
 * back key do the same thing.
 */
using System;
using UnityEngine;
using Song;
using Song.Unity;
using Song.Unity.UI;

public class DlgNotEnoughGold : PopUpUIForm
{
    public override void Awake()
    {
        base.Awake();
        Type.showType = UIFormShowType.ReverseChange;
    }

    public override void OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "Popup_ok":
                ClickBackKey();
                break;
            default:
                break;
        }
    }

    public override void OnDrag(GameObject go, Vector2 delta)
    {
    }

    public override void OnPress(GameObject go, bool pressed)
    {
    }

    public override void OnHover(GameObject go, bool isOver)
    {
    }
}

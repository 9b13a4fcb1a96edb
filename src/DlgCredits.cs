/*
 * Credits popup whose only interaction is the close button, which takes the same path as the back
 * key.
 */
using System;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Unity.GameObjects;

public class DlgCredits : PopUpUIForm
{
    private UIScrollView scrollView;

    public override void Awake()
    {
        base.Awake();
        scrollView = transform.FindComponent<UIScrollView>("credits_tanchuang/Scroll View");
        // The scroll view's panel gets depth 22 and the form's own panel gets 21, so the scrolling
        // credits draw above the popup background.
        scrollView.GetComponent<UIPanel>().depth = 22;
        panel.depth = 21;
        Type.showType = UIFormShowType.ReverseChange;

    }

    public override void OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "credits_close":
                ClickBackKey();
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

/*
 * Shows the rate-us popup and counts each showing in rate_count. The rate button opens the
 * platform rating, sets the rate flag and goes back; the close label goes back without setting the
 * flag; the back key does nothing.
 */
using System;
using Song.Unity;
using Song.Unity.UI;
using jalriNor.Cs;
using UnityEngine;

public class DlgRate : PopUpUIForm {

    public override void Awake()
    {
        base.Awake();
        Type.showType = UIFormShowType.ReverseChange;
    }

    private void Rate()
    {
        DoodlePlatform.Rate();
        GameContext.Instance.rate = true;
        UIManager.Instance.Last();
    }

    public override void Show(params object[] messages)
    {
        base.Show(messages);
        GameContext.Instance.rate_count++;
    }

    public override void ClickBackKey()
    {
    }

    public override void OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "RateUs_tanchuang_anniu":
                Rate();
                break;
            case "RateUs_Label_x":
                UIManager.Instance.Last();
                break;
            default:
                break;
        }
    }
}

/*
 * Shows a popup describing one challenge level and lets the player start it. Awake finds the title
 * and target labels, so it must run before Show. Show takes a ClassicLevel as its first argument,
 * fills both labels from it and keeps the level. The start button then passes that same stored
 * level to GameManager.
 */
using System;
using System.Text.RegularExpressions;
using Control;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Excel;

public class DlgChallengeInfo : PopUpUIForm
{


    public UILabel lbTitle;

    public UILabel lbTarget;

    public ClassicLevel classicLevel;

    private Regex reg = new Regex("\\[FFFF00\\](.+)\\[-\\]");

    public override void Awake()
    {
        base.Awake();
        Type.showType = UIFormShowType.Normal;
        lbTitle = UnityHelper.FindTheChildNode(gameObject, "label_popup_05_shouji_01").GetComponent<UILabel>();
        lbTarget = UnityHelper.FindTheChildNode(gameObject, "label_popup_05_shouji_02").GetComponent<UILabel>();
    }

    public override void Show(params object[] messages)
    {
        base.Show(messages);
        if (messages.Length > 0)
        {
            // The cast throws if the first argument is not a ClassicLevel. With no arguments,
            // classicLevel keeps whatever an earlier Show stored.
            classicLevel = (ClassicLevel)messages[0];
            lbTitle.text = classicLevel.name;
            string content = classicLevel.target;
            // Outside the isTestA platform, every "keys" in the target text becomes "candies"
            // before color markup is applied.
            if (!DoodlePlatform.isTestA())
                content = content.Replace("keys", "candies");
            lbTarget.text = Game.GlobalData.DlgColorText(content);
        }
    }


    public override void OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "popup_05_anniu_01":
                ClickBackKey();
                break;
            case "popup_05_anniu_02":
                // Starts the level stored by the most recent Show that received arguments.
                GameManager.Instance.StartChallengeLevel(classicLevel);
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

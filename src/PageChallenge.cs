using System.Collections.Generic;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Excel;
using jalriNor.Unity.GameObjects;

/// <summary>
/// The challenge map. Each classic level has its tile "level_&lt;levelIndex&gt;", a
/// ClassicLevelButton that carries the level in its NGUIClick and is refreshed on every Show.
/// </summary>
public class PageChallenge : FullScreenUIForm
{
    public override void Awake()
    {
        base.Awake();
        Type.showType = UIFormShowType.Normal;
    }

    public override void Show(params object[] messages)
    {
        base.Show(messages);
        UIManager.Instance.Show("FixedCoin");
        UIManager.Instance.Show("FixedBtnBack");
        List<ClassicLevel> levels = GameModel.Instance.GetClassicLevels();
        for (int i = 0; i < levels.Count; i++)
        {
            Transform tile = transform.FindChildRecursive("level_" + levels[i].levelIndex);
            tile.GetComponent<NGUIClick>().obj = levels[i];
            tile.GetComponent<ClassicLevelButton>().UpdateButton();
        }
    }

    /// <summary>
    /// Back goes to the main page, also when the map was opened after a level with no page before
    /// it.
    /// </summary>
    public override void ClickBackKey()
    {
        UIManager.Instance.Show(UIConfig.PageMain);
    }

    public override void OnClick(GameObject go)
    {
    }
}

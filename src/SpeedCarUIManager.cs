/*
 * Registers every UI page named by UIConfig's public fields under the path Prefabs/UIPage/<name>.
 * It then loads and shows the fixed loading page. PreLoadUI loads all of those pages ahead of use.
 * Pressing Escape triggers back navigation unless clicks are frozen.
 */
using System.Reflection;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Cs;
using DorraTo.UnityExtension;

public class SpeedCarUIManager : UIManager
{
    private string Path(string name)
    {
        return string.Format("Prefabs/UIPage/{0}", name);
    }

    public override void Init()
    {
        var configType = typeof(UIConfig);
        var config = new UIConfig();
        // Reflection reads each public field from a fresh UIConfig. The string value serves as
        // both key and prefab name, so "FixedLoading" maps to Prefabs/UIPage/FixedLoading.
        foreach (FieldInfo info in configType.GetFields())
        {
            var key = info.GetValue(config) as string;
            DicFormPaths.Add(key, Path(key));
        }
        LoadUIForm("FixedLoading");
        Show("FixedLoading");
    }

    public override void PreLoadUI()
    {
        var configType = typeof (UIConfig);
        var config = new UIConfig();
        foreach (FieldInfo info in configType.GetFields())
        {
            var key = info.GetValue(config) as string;
            LoadUIForm(key);
        }
    }

    void Update()
    {
        // Back navigation fires when Escape is released, not when it is pressed.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!Game.GlobalData.Instance.frozeClick)
            {
                ClickBackKey();
            }
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Song.Unity.GameObjects;
using Song.Unity.UI;
using UnityEngine;
using Xunit;

public class UiTests
{
    static void Fresh()
    {
        UnityPlayer.Reset();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH",
            Path.Combine(Path.GetTempPath(), "speedcar-ui-" + Guid.NewGuid().ToString("N")));
    }

    /// <summary>
    /// Registers the UI Root and the UIConfig forms as the host does and places "_UIManager".
    /// </summary>
    static UIManager StartUi()
    {
        UnityPlayer.RegisterPrefab("Prefabs/UIPrefab/UI Root", root =>
        {
            root.tag = "UIRoot";
            foreach (string child in new[] { "Camera", "Normal", "Fixed", "PopUp", "_ScriptMgr", "TopCamera" })
                new GameObject(child).transform.parent = root.transform;
            root.transform.Find("Camera").gameObject.AddComponent<Camera>();
        });
        foreach (FieldInfo field in typeof(UIConfig).GetFields())
        {
            string name = (string)field.GetValue(null);
            string cls = name == "FixedLoading" ? "FixedLoadingPage" : name == "DlgPause" ? "PagePause" : name;
            Type type = typeof(UIConfig).Assembly.GetTypes().First(t => t.Name == cls);
            UnityPlayer.RegisterPrefab("Prefabs/UIPage/" + name, go => go.AddComponent(type));
        }
        new GameObject("_UIManager").AddComponent<SpeedCarUIManager>();
        return UIManager.Instance;
    }

    [Fact]
    public void PoolObtainReleaseGrowTest()
    {
        Fresh();
        var mgr = ObjectPoolMgr.Instance;
        var pool = GameObject.Find("EndPointPool").GetComponent<ObjectPool>();
        GameObject first = mgr.GetObj("EndPoint");
        Assert.Equal("EndPoint", first.name);
        Assert.True(first.activeSelf);
        Assert.Null(first.transform.parent);

        // The one preloaded object is out, so the pool grows by one.
        GameObject second = mgr.GetObj("EndPoint");
        Assert.NotSame(first, second);
        Assert.Equal(2, pool.size);

        // A released object goes back under the pool, inactive, and is handed out again.
        mgr.ReleaseObj(first);
        Assert.False(first.activeSelf);
        Assert.Same(pool.transform, first.transform.parent);
        Assert.Same(first, mgr.GetObj("EndPoint"));
        Assert.Equal(2, pool.size);
    }

    [Fact]
    public void UiNavigationTest()
    {
        Fresh();
        UIManager ui = StartUi();
        Assert.False(ui.GetPage("FixedLoading").IsClose());

        BaseUIForm page = ui.Show("PageQuit");
        BaseUIForm dialog = ui.Show("DlgNotEnoughGold");
        BaseUIForm fix = ui.Show("FixedBtnPause");
        // A dialog opens over the page; a fixed form stays out of the back chain.
        Assert.Same(dialog, ui.CurrentPage);
        Assert.Same(page, dialog.LastPage);
        Assert.False(page.IsClose());
        Assert.False(fix.IsClose());

        // The back key closes the dialog and returns to the page.
        UnityPlayer.PressKey(KeyCode.Escape);
        UnityPlayer.Frame();
        Assert.True(dialog.IsClose());
        Assert.Same(page, ui.CurrentPage);

        // A page replaces the page below, closing the fixed forms with it; Last brings it back.
        BaseUIForm next = ui.Show("PageChallenge");
        Assert.True(page.IsClose());
        Assert.True(fix.IsClose());
        Assert.False(ui.GetPage("FixedBtnBack").IsClose());
        ui.Last();
        Assert.True(next.IsClose());
        Assert.True(ui.GetPage("FixedBtnBack").IsClose());
        Assert.False(page.IsClose());
        Assert.Same(page, ui.CurrentPage);

        ui.Show("FixedBtnPause");
        ui.CloseAll();
        Assert.Null(ui.CurrentPage);
        Assert.True(page.IsClose());
        Assert.True(fix.IsClose());
    }
}

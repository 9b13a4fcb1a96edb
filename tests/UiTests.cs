using Song.Unity.GameObjects;
using Song.Unity.UI;
using UI.UIForms;
using UnityEngine;
using Xunit;

public class UiTests
{
    /// <summary>
    /// The host's prefabs and the UI manager as the "_LaunchGame" scene places it.
    /// </summary>
    static UIManager StartUi()
    {
        Host.HostSetup.Register();
        new GameObject("_UIManager").AddComponent<SpeedCarUIManager>();
        return UIManager.Instance;
    }

    [Fact]
    public void PoolObtainReleaseGrowTest()
    {
        TestHost.Fresh();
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
        TestHost.Fresh();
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

    [Fact]
    public void CoinCounterEndsOnTheGoldCountTest()
    {
        TestHost.Start();
        UIManager.Instance.GetPage<FixedCoin>().showReduceAni = false;
        // Gold rises, then falls before the count-up ends.
        DataManager.Instance.AddGold(100);
        TestHost.Do("wait 0.5");
        DataManager.Instance.AddGold(-30);
        Assert.Contains("lb_num_coin: 70", TestHost.Do("wait 2"));
    }
}

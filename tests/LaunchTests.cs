using Xunit;

public class LaunchTests
{
    /// <summary>
    /// EmptyLaunch, _LaunchGame, the scene switch behind the loading page and the preload end on
    /// the main page with the coin counter.
    /// </summary>
    [Fact]
    public void LaunchShowsTheMainPageTest()
    {
        TestHost.Start();
        var screen = Host.Program.Screen();
        Assert.Contains("[PageMain_B]", screen);
        Assert.Contains("[FixedCoin] lb_num_coin: " + GameConfig.InitCoin, screen);
        Assert.DoesNotContain("[FixedLoading]", screen);
    }
}

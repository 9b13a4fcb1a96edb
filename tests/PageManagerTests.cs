using System;
using System.IO;
using brinenor.ui;
using player.Util.ngui;
using UnityEngine;
using Xunit;

public class PageManagerTests
{
    /// <summary>
    /// A full-screen page with an empty OnInitiate, used only for its place in the stack.
    /// </summary>
    class TestHomePage : AbsFullScreenPage
    {
        public TestHomePage() : base(UILife.LOCAL, false, "TestHome") { }
        protected override void OnInitiate() { }
    }

    class TestShopPage : AbsFullScreenPage
    {
        public TestShopPage() : base(UILife.GLOBAL, false, "TestShop") { }
        protected override void OnInitiate() { }
    }

    /// <summary>
    /// A dialog with an empty close path, so only the stack behaviour is under test.
    /// </summary>
    class TestDialog : AbsDialogPage
    {
        public TestDialog() : base(UILife.LOCAL, "TestDialog") { }
        protected override string ClosePath() { return string.Empty; }
        protected override void OnInitiate() { }
    }

    /// <summary>
    /// Points persistent data at a new temp folder before resetting the engine, so no save from an
    /// earlier test is read.
    /// </summary>
    static void Fresh()
    {
        string dir = Path.Combine(Path.GetTempPath(), "speedcar-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
        UnityPlayer.Reset();
    }

    [Fact]
    public void PagesStackGoBackAndCloseAll()
    {
        Fresh();
        var ui = SdUIManager.Instance;
        var home = ui.Show<TestHomePage>();
        var dialog = ui.Show<TestDialog>();

        // A dialog opens over the full-screen page and goes back to it.
        Assert.Same(dialog, ui.CurrentPage);
        Assert.True(home.IsShow && dialog.IsShow);
        ui.Last();
        Assert.Same(home, ui.CurrentPage);
        Assert.False(dialog.IsShow);

        // A full-screen page replaces the one below it, which stays its way back.
        var shop = ui.Show<TestShopPage>();
        Assert.False(home.IsShow);
        // The replaced page is recorded as the shop's LastPage, which is what Last returns to.
        Assert.Same(home, shop.LastPage);
        ui.Last();
        Assert.True(home.IsShow);
        Assert.False(shop.IsShow);

        ui.Show<TestShopPage>();
        // CloseAll empties the stack, leaving no current page and hiding the pages opened earlier
        // as well.
        ui.CloseAll();
        Assert.Null(ui.CurrentPage);
        Assert.False(home.IsShow || shop.IsShow);
    }

    [Fact]
    public void ScaleTweenReachesItsEndAndCallsFinish()
    {
        UnityPlayer.Reset();
        var go = new GameObject("dialog");
        bool finished = false;
        go.AddScaleTween(0.5f, 1f, 0.1f, UITweener.Style.Once, onFinished: () => finished = true);

        // Runs well past the tween's length, so the finish callback must already have fired.
        UnityPlayer.RunSeconds(0.3f);
        Assert.True(finished);
        Assert.Equal(Vector3.one, go.transform.localScale);
    }

    [Fact]
    public void AlphaTweenHidesTheWidgetAtItsEnd()
    {
        UnityPlayer.Reset();
        var sprite = new GameObject("icon").AddComponent<UISprite>();
        sprite.TweenAlpha(1f, 0f, 0.2f);

        // Halfway through the fade, alpha must lie strictly between its ends.
        UnityPlayer.RunSeconds(0.1f);
        Assert.InRange(sprite.alpha, 0.01f, 0.99f);
        UnityPlayer.RunSeconds(0.3f);
        // Once faded out, the widget is hidden and its alpha restored for the next show.
        Assert.False(sprite.gameObject.activeSelf);
        Assert.Equal(1f, sprite.alpha);
    }
}

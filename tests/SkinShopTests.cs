/*
 * Drives the skin shop, the new-skin dialog and coin purchases through the host's text commands
 * and checks both the rendered screen text and the game's saved state. Each test calls
 * TestHost.Start first, so it begins as a new player on an empty save folder, with 0 gold as the
 * store test shows.
 */
using jalriNor.Cs;
using UnityEngine;
using Xunit;

public class SkinShopTests
{
    /// <summary>
    /// Read on every use, not cached, because each Start discards the previous GameContext
    /// singleton.
    /// </summary>
    static GameContext Context
    {
        get { return Singleton<GameContext>.Instance; }
    }

    [Fact]
    public void BrowseAndPageTest()
    {
        TestHost.Start();
        string screen = TestHost.Do("click btn_equip");
        Assert.Contains("[FixedSkinNavi]", screen);
        Assert.Contains("lb_used: USED | lb_title_skin: CAR | lb_skin_title: GOLD", screen);
        // On the car tab, next page goes from GOLD to GRADE.
        Assert.Contains("lb_skin_title: GRADE", TestHost.Do("click btn_next_page"));
        Assert.Contains("lb_skin_title: GOLD", TestHost.Do("click btn_pre_page"));
        // Paging wraps: before the first car category comes the last.
        Assert.Contains("lb_skin_title: REVIVE", TestHost.Do("click btn_pre_page"));
        // The road/tail tab also opens on its GOLD category.
        Assert.Contains("lb_title_skin: ROAD | lb_skin_title: GOLD", TestHost.Do("click PageSkin/btn_road_tail"));
        // Road paging wraps too, from GOLD back to DAILY REWARD.
        Assert.Contains("lb_skin_title: DAILY REWARD", TestHost.Do("click btn_pre_page"));
    }

    [Fact]
    public void BuyWithGoldTest()
    {
        TestHost.Start();
        // Exactly the price of item 01, so the purchase leaves 300 - 300 = 0 coins.
        Context.gold_count = 300;
        Assert.Contains("lb_price: 300", TestHost.Do("click btn_equip", "click 01"));
        // The unlock dialog appears only after a wait, so the buy is followed by one second of
        // frames.
        string screen = TestHost.Do("click btn_buy", "wait 1");
        Assert.Contains("[DlgNewSkinUnlock] lb_title: GET NEW CAR", screen);
        Assert.Contains("lb_num_coin: 0", screen);
        Assert.True(GameModel.Instance.GetCar("car2").unlock);
    }

    [Fact]
    public void NotEnoughGoldTest()
    {
        TestHost.Start();
        // With the new player's gold, buying item 01 opens the not-enough-gold dialog and leaves
        // car2 locked.
        Assert.Contains("[DlgNotEnoughGold]", TestHost.Do("click btn_equip", "click 01", "click btn_buy"));
        Assert.False(GameModel.Instance.GetCar("car2").unlock);
        string screen = TestHost.Do("click Popup_ok");
        Assert.DoesNotContain("DlgNotEnoughGold", screen);
        Assert.Contains("[FixedSkinNavi]", screen);
    }

    [Fact]
    public void EquipTest()
    {
        TestHost.Start();
        Context.gold_count = 500;
        // Buys road item 01, then presses use in the unlock dialog, which equips road2 and closes
        // the dialog.
        string screen = TestHost.Do("click btn_equip", "click PageSkin/btn_road_tail", "click 01", "click btn_buy", "wait 1", "click Game_skin_use");
        Assert.Equal("road2", Context.road_config);
        Assert.DoesNotContain("DlgNewSkinUnlock", screen);
        // Tapping an owned skin in the list equips it.
        Assert.Contains("lb_used: USED", TestHost.Do("click 00"));
        // Item 00 equips both road1 and tail1.
        Assert.Equal("road1", Context.road_config);
        Assert.Equal("tail1", Context.tail_config);
    }

    [Fact]
    public void NewSkinDialogTest()
    {
        TestHost.Start();
        // The third revive unlocks car7; the main page shows it when it comes back.
        Context.revive_count = 3;
        // Leaving the settings page brings the main page back, and it then shows the pending
        // unlock.
        string screen = TestHost.Do("click PageMain_B/btn_setting", "back", "wait 1");
        Assert.Contains("[DlgNewSkinUnlock] lb_title: GET NEW CAR | lb_unlock_context: Revive [ff4c11]3[-] times", screen);
        screen = TestHost.Do("click Game_skin_use");
        Assert.Equal("car7", Context.car_config);
        Assert.DoesNotContain("DlgNewSkinUnlock", screen);
    }

    [Fact]
    public void PurchaseCallbackGrantsTest()
    {
        TestHost.Start();
        TestHost.Do("click FixedCoin/lb_num_coin");
        var handler = GameObject.Find("_UnityHandler");
        // The purchase callback grants the item: "2" raises gold from 0 to 3000, and "4" turns on
        // adfree.
        handler.SendMessage("PurchaseSuccess", "2");
        Assert.Equal(3000, Context.gold_count);
        handler.SendMessage("PurchaseSuccess", "4");
        Assert.True(Context.adfree);
        Assert.Contains("[DlgIAP]", TestHost.Do("wait 1"));
    }

    [Fact]
    public void StoreBuyGrantsNothingTest()
    {
        TestHost.Start();
        TestHost.Do("click FixedCoin/lb_num_coin");
        // Store buttons alone grant nothing; only the purchase callback changes gold or adfree.
        string screen = TestHost.Do("click Shop_buy_1", "click Shop_buy_5", "wait 2");
        Assert.Contains("[DlgIAP] Label_context_1: 500 COINS | Label_price_1: $0.99", screen);
        Assert.Equal(0, Context.gold_count);
        Assert.False(Context.adfree);
    }
}

/*
 * Drives the daily bonus, daily tasks, settings, rate prompt and back key through TestHost command
 * strings: each Do call runs its clicks, waits, back presses and server-time shifts in order and
 * returns the visible screen as text, which the asserts search for page names and label values.
 * Between commands the tests seed or read player state on the GameContext singleton. Start or
 * Restart opens each scenario, and time moves forward only through the servertime command that
 * Tomorrow builds.
 */
using System;
using jalriNor.Cs;
using Sd.EventCenter;
using Xunit;

public class DailyTests
{
    /// <summary>
    /// Shorthand for the GameContext singleton, used both to seed counters before a scenario and to
    /// check the stored result after it.
    /// </summary>
    static GameContext Context
    {
        get { return Singleton<GameContext>.Instance; }
    }

    static string Tomorrow(int days = 1)
    {
        // Offsets the real current Unix time by whole days of 86400 seconds, so days = 2 gives now
        // + 172800. Each call is measured from the present, so the loops below reach day 1, then
        // 2, and so on, rather than adding up offsets.
        return "servertime " + (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + days * 86400);
    }

    [Fact]
    public void DailyBonusOncePerDayTest()
    {
        TestHost.Start();
        // The first claim of the day pays 50, and a second claim on the same day leaves the
        // counter at 50.
        Assert.Contains("lb_num_coin: 50", TestHost.Do("click PageMain_B/btn_daily", "click DailyAward_tanchuang_anniu", "wait 2"));
        Assert.Contains("lb_num_coin: 50", TestHost.Do("click PageMain_B/btn_daily", "click DailyAward_tanchuang_anniu", "wait 2"));
        // A day later the next bonus row adds 100: 50 + 100 = 150.
        Assert.Contains("lb_num_coin: 150", TestHost.Do(Tomorrow(), "click PageMain_B/btn_daily", "click DailyAward_tanchuang_anniu", "wait 2"));
    }

    [Fact]
    public void DailyBonusOfDaySixIsTheCarTest()
    {
        TestHost.Start();
        // Only server time moves here, with no claim, so the unclaimed rows build up for the
        // single claim below.
        for (int day = 1; day <= 5; day++)
            TestHost.Do(Tomorrow(day));
        // The days not yet claimed are all granted by one claim.
        string screen = TestHost.Do("click PageMain_B/btn_daily", "click DailyAward_tanchuang_anniu", "wait 2");
        // The total for all six rows is 800, and the car row also brings up DlgNewSkinUnlock.
        Assert.Contains("lb_num_coin: 800", screen);
        Assert.Contains("[DlgNewSkinUnlock]", screen);
        Assert.True(GameModel.Instance.GetCar("car8").unlock);
    }

    [Fact]
    public void DailyBonusPastTheLastDayGrantedOnceTest()
    {
        TestHost.Start();
        for (int day = 1; day <= 6; day++)
            TestHost.Do(Tomorrow(day));
        // Seven days against six bonus rows: one claim grants all six, a second claim nothing.
        Assert.Contains("lb_num_coin: 800", TestHost.Do("click PageMain_B/btn_daily", "click DailyAward_tanchuang_anniu", "wait 2"));
        // The repeat claim leaves 800, so no row is paid twice.
        Assert.Contains("lb_num_coin: 800", TestHost.Do("click PageMain_B/btn_daily", "click DailyAward_tanchuang_anniu", "wait 2"));
        // The claimed count stops at 6, the number of bonus rows, even though seven days have
        // passed.
        Assert.Equal(6, Context.claimed_count);
    }

    [Fact]
    public void DailyTaskClaimTest()
    {
        TestHost.Start();
        Context.level_finish_count = 1;
        // A won grade, as the endless win page reports it.
        EventCenter.Broadcast(EventType.Grade_Win);
        string screen = TestHost.Do("click PageMain_B/btn_daily", "click DailyAward_tanchuang_anniu", "wait 2");
        // The bracketed hex tags are colour markup. The bridge task shows 0/5, and the grade task
        // shows 1/1 from the broadcast above, with its +100 in another colour.
        Assert.Contains("[DlgDailyTask] lb_desc: 1. Drive Across Bridge | lb_gold_num: [ffdd00]+50[-] | lb_num: ([ffdd00]0[-]/5) | lb_desc: 2. Pass Grade Games | lb_gold_num: [455e00]+100[-] | lb_num: ([ffdd00]1[-]/1)", screen);
        // The unfinished bridge task's claim is off: the tap does not reach it.
        Assert.NotNull(Host.Program.Command("click DlgDailyTask/Table/0_0/gp_1/btn"));
        Assert.False(GameModel.Instance.GetDailyTask(0).IsClaim);
        // Claiming the grade task adds its 100 to the 50 bonus, giving 150.
        Assert.Contains("lb_num_coin: 150", TestHost.Do("click DlgDailyTask/Table/0_0/gp_2/btn", "wait 2"));
        Assert.True(GameModel.Instance.GetDailyTask(1).IsClaim);
    }

    [Fact]
    public void DailyTaskUnlockByVideoTest()
    {
        TestHost.Start();
        Context.level_finish_count = 1;
        // On the next day the first day's tasks are locked.
        Assert.Contains("[DlgDailyTask]", TestHost.Do(Tomorrow(), "click PageMain_B/btn_daily", "click DailyAward_tanchuang_anniu", "wait 1"));
        Assert.False(GameModel.Instance.GetDailyTask(0).IsAvailable);
        // The unlock button followed by a finished rewarded video makes the locked task available
        // again.
        TestHost.Do("click DlgDailyTask/Table/0_0/gp_1/btn_unlock_ad", "video");
        Assert.True(GameModel.Instance.GetDailyTask(0).IsAvailable);
    }

    [Fact]
    public void SettingsKeptAcrossRestartTest()
    {
        TestHost.Start();
        // Flips four toggles and closes the dialog. Restart then reloads the stored values, so the
        // asserts read what was persisted: three flags off and barrier_object at 1.
        TestHost.Do("click PageMain_B/btn_setting", "click shengyin_t", "click yinyue_t", "click zhengdong_t", "click zhuanhuan_t", "click Setting_Label_x");
        TestHost.Restart();
        Assert.False(Context.setting_sound);
        Assert.False(Context.setting_music);
        Assert.False(Context.setting_shock);
        Assert.Equal(1, Context.barrier_object);
    }

    [Fact]
    public void RatePromptTest()
    {
        TestHost.Start();
        // Four stored logins plus the launch from Restart make the fifth launch.
        Context.login_count = 4;
        // The fifth launch asks for a rating; the back key leaves the prompt up.
        TestHost.Restart();
        // The back key returns a screen that still shows the prompt.
        Assert.Contains("[DlgRate]", TestHost.Do("back"));
        string screen = TestHost.Do("click RateUs_tanchuang_anniu");
        Assert.DoesNotContain("DlgRate", screen);
        // The rate flag is recorded only after the button tap.
        Assert.True(Context.rate);
        // Once per launch: the main page shown again asks no more.
        Assert.DoesNotContain("DlgRate", TestHost.Do("click PageMain_B/btn_setting", "back"));
    }

    [Fact]
    public void BackKeyTest()
    {
        TestHost.Start();
        // The back key on the main page stays on the main page.
        Assert.Contains("[PageMain_B]", TestHost.Do("back"));
        Assert.DoesNotContain("DlgSetting", TestHost.Do("click PageMain_B/btn_setting", "back"));
        // Each back press closes only the topmost dialog.
        Assert.DoesNotContain("DlgCredits", TestHost.Do("click PageMain_B/btn_setting", "click yinyong_t", "back"));
        // The back key on the daily bonus claims it.
        Assert.Contains("lb_num_coin: 50", TestHost.Do("click PageMain_B/btn_daily", "back", "wait 2"));
        // The back key closes the level info dialog but keeps the challenge list.
        Assert.DoesNotContain("DlgChallengeInfo", TestHost.Do("click PageMain_B/btn_challenges", "click level_1", "back"));
        Assert.Contains("[PageMain_B]", TestHost.Do("back"));
        Assert.Contains("[PageMain_B]", TestHost.Do("click PageMain_B/btn_challenges", "click btn_back"));
        Assert.Contains("[PageMain_B]", TestHost.Do("click PageMain_B/btn_equip", "click btn_back", "wait 2"));
    }
}

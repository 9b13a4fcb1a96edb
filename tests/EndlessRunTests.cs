using Control;
using UnityEngine;
using Xunit;

/// <summary>
/// Endless B runs through the host, on its road sections: every 50 a row with a blue barrier in
/// the middle lane and red ones in the side lanes; the car starts blue in the middle.
/// </summary>
public class EndlessRunTests
{
    /// <summary>A player who finished the tutorial, at that endless level, on the main page.</summary>
    static void Player(int level)
    {
        TestHost.Fresh();
        GameContext.Instance.tutor_finished_count = GameConfig.TutorCount;
        GameContext.Instance.endless_b_level = level;
        Host.HostSetup.Start();
        UnityPlayer.RunSeconds(4);
    }

    /// <summary>Starts the run, steers into the left lane and crashes on its red barrier.</summary>
    static string Crash()
    {
        Player(0);
        return TestHost.Do("click PageMain_B/Main_bg", "drag -200", "wait 1");
    }

    [Fact]
    public void TutorialOnFreshStartTest()
    {
        TestHost.Start();
        Assert.Contains("[FixedTutor]", TestHost.Do("click PageMain_B/Main_bg"));
        Assert.Contains("[PageInGameEndless_B]", TestHost.Do("click tutor_bg", "wait 1"));
        Assert.True(GameManager.Instance.Car.IsPlaying);
        Assert.False(GameContext.Instance.IsTutorFinished());
    }

    [Fact]
    public void EndlessRunStartSteerScoreTest()
    {
        Player(0);
        // Past the first row; then out to the left lane between rows and back before the next.
        Assert.Contains("endless_level_score: 1", TestHost.Do("click PageMain_B/Main_bg", "wait 1"));
        string screen = TestHost.Do("drag -200", "drag 150", "wait 0.5");
        Assert.Contains("endless_level_score: 2", screen);
        Assert.Contains("lb_cur_level: 01", screen);
        Assert.Contains("lb_num_coin: 0", screen);
        Assert.True(GameManager.Instance.Car.IsPlaying);
    }

    [Fact]
    public void PauseAndContinueTest()
    {
        Player(0);
        Assert.Contains("[DlgPause]", TestHost.Do("click PageMain_B/Main_bg", "click FixedBtnPause/btn_pause", "wait 3"));
        Assert.Equal(0, GameContext.Instance.level_score);
        Assert.Contains("endless_level_score: 1", TestHost.Do("click pause_play", "wait 1"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void CrashReviveByVideoTest()
    {
        Assert.Contains("[PageRevive_B]", Crash());
        Assert.Contains("[FixedReviveTapToStart]", TestHost.Do("click btn_revive_video_AD", "video"));
        Assert.Equal(1, GameContext.Instance.revive_count);
        string screen = TestHost.Do("click tap_to_start_bg", "wait 1");
        Assert.DoesNotContain("[FixedReviveTapToStart]", screen);
        Assert.Contains("[PageInGameEndless_B]", screen);
        Assert.True(GameManager.Instance.Car.IsPlaying);
    }

    [Fact]
    public void CrashSkipFailHomeTest()
    {
        Crash();
        // "No thanks" shows after three seconds.
        Assert.Contains("[PageEndlessFail]", TestHost.Do("wait 3", "click bg_collider"));
        Assert.Contains("[PageMain_B]", TestHost.Do("click btn_revive_retry", "wait 1"));
        Assert.Equal(0, GameContext.Instance.endless_b_level);
    }

    [Fact]
    public void BackKeyInRunAndOnWinPageTest()
    {
        // The back key leaves the run's page and the win page as they are.
        Player(4);
        Assert.DoesNotContain("[PageMain_B]", TestHost.Do("click PageMain_B/Main_bg", "back"));
        Assert.True(GameManager.Instance.Car.IsPlaying);
        Assert.Contains("[PageEndlessWin]", TestHost.Do("wait 10", "back"));
    }

    [Fact]
    public void WinWithRewardTest()
    {
        // Level 5 ends on the first EndlessBReward level: its car.
        Player(4);
        string screen = TestHost.Do("click PageMain_B/Main_bg", "wait 10");
        Assert.Contains("[PageEndlessWin] revive_reward_count: 30", screen);
        Assert.Equal(30, GameContext.Instance.gold_count);
        Assert.Equal(5, GameContext.Instance.endless_b_level);
        Assert.Contains("[DlgNewSkinUnlock] lb_title: GET NEW CAR", TestHost.Do("click PageEndlessWin/btn_revive_next", "wait 1"));
        Assert.True(GameModel.Instance.GetCar("car3").unlock);
    }
}

using Control;
using Song.Unity.UI;
using Xunit;

public class ChallengeTests
{
    /// <summary>A new player opens level 1 from the challenge list and taps to start.</summary>
    static string StartLevel1()
    {
        TestHost.Start();
        return TestHost.Do("click PageMain_B/btn_challenges", "click level_1", "click popup_05_anniu_02", "wait 2", "click classic_level_bg");
    }

    [Fact]
    public void ListAndLevelInfoTest()
    {
        TestHost.Start();
        string screen = TestHost.Do("click PageMain_B/btn_challenges");
        Assert.Contains("[PageChallenge] Label_guanka: 1 | Label_guanka: 2 | Label_guanka: 3", screen);

        // Level 3 is locked for a new player: its tile opens nothing.
        Assert.DoesNotContain("DlgChallengeInfo", TestHost.Do("click level_3"));
        screen = TestHost.Do("click level_1");
        Assert.Contains("[DlgChallengeInfo] label_popup_05_shouji_01: LEVEL 1 | label_popup_05_shouji_02: Drive [ff4c11]3[-] roads in [ff4c11]60[-] seconds", screen);
    }

    [Fact]
    public void LevelWonTest()
    {
        Assert.Contains("classic_level_target_score: Drive 3 roads in 60 seconds | classic_level_count_down_time: 01:00 | classic_level_score: [ffff00]0[-]/3", StartLevel1());

        Assert.DoesNotContain("[PageChallenge]", TestHost.Do("back"));
        // Three roads driven: the win page, the first challenge's gold, level 1 complete.
        Assert.Contains("[PageChallengeWin]", TestHost.Do("wait 30"));
        Assert.True(GameModel.Instance.GetClassicLevel(1).complete);
        Assert.Equal(50, GameContext.Instance.gold_count);

        // Next starts level 2, now open.
        Assert.Contains("[PageInGameClassic] classic_level_target_score: Score 8 points", TestHost.Do("click complete_01_anniu02", "wait 2"));
    }

    [Fact]
    public void DialogBeforeStartTest()
    {
        TestHost.Start();
        TestHost.Do("click PageMain_B/btn_challenges", "click level_1", "click popup_05_anniu_02", "wait 2");
        // A dialog opens over the level before the start tap and closes: the tap still starts it.
        UIManager.Instance.Show("DlgCredits");
        TestHost.Do("back", "click classic_level_bg", "wait 1");
        Assert.True(GameManager.Instance.Car.IsPlaying);
    }

    [Fact]
    public void LevelFailedTest()
    {
        StartLevel1();
        // Steered into a red barrier: the fail page; retry starts the level again.
        Assert.Contains("[PageChallengeFail]", TestHost.Do("drag 100", "wait 3"));
        Assert.Contains("[PageInGameClassic] classic_level_target_score: Drive 3 roads", TestHost.Do("click btn_retry", "wait 2"));

        TestHost.Do("click classic_level_bg", "drag 100", "wait 3");
        Assert.Contains("[PageChallenge] Label_guanka: 1", TestHost.Do("click btn_home", "wait 2"));
        Assert.False(GameModel.Instance.GetClassicLevel(1).complete);
    }
}

using Xunit;

public class ChallengeTests
{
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
}

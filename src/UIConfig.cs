/*
 * Holds the string names of the UI forms, grouped as pages, dialogs and fixed overlays. Most names
 * are compile-time constants. PageMain and PageInGameEndless get a "_B" suffix when the class is
 * initialized.
 */
using UnityEngine;

public class UIConfig  {
    public const string PageRevive = "PageRevive";
	/// <summary>
	/// The B variant of the revive page is a separate constant rather than a suffix added at
	/// startup.
	/// </summary>
	public const string PageRevive_B = "PageRevive_B";
	
	public const string FixedLoading = "FixedLoading";
	public const string PageInGameClassic = "PageInGameClassic";
	public const string PageInGameSpeed = "PageInGameSpeed";
	public const string PageInGameRace = "PageInGameRace";
	public const string PageEndlessBalance = "PageEndlessBalance";
	public const string PageSkin = "PageSkin";
	public const string PageChallenge = "PageChallenge";

	public const string PageChallengeFail = "PageChallengeFail";
	public const string PageChallengeWin = "PageChallengeWin";
	public const string PageEndlessFail = "PageEndlessFail";
	public const string PageEndlessWin = "PageEndlessWin";
	public const string PageQuit = "PageQuit";
	

	public const string DlgAdTest = "DlgAdTest";
	public const string DlgDailyBonus = "DlgDailyBonus";
	public const string DlgPause = "DlgPause";
	public const string DlgSetting = "DlgSetting";
	/// <summary>
	/// The constant is named DlgCredit, but its value is "DlgCredits", the same as the class name.
	/// </summary>
	public const string DlgCredit = "DlgCredits";
	public const string DlgNotEnoughGold = "DlgNotEnoughGold";
	public const string DlgNewSkinUnlock = "DlgNewSkinUnlock";
	public const string DlgRate = "DlgRate";
	public const string DlgChallengeInfo = "DlgChallengeInfo";
	public const string DlgDailyTask = "DlgDailyTask";
	public const string DlgIAP = "DlgIAP";
	
	public const string FixedScoreTextEffect = "FixedScoreTextEffect";
	public const string FixedCoin = "FixedCoin";
	public const string FixedBtnBack = "FixedBtnBack";
	public const string FixedBtnPause = "FixedBtnPause";
	public const string FixedReviveTapToStart = "FixedReviveTapToStart";
	public const string FixedSkinNavi = "FixedSkinNavi";
	public const string FixedTutor = "FixedTutor";
	public const string FixedDebug = "FixedDebug";
	public const string FixedSkipLevel = "FixedSkipLevel";

	/// <summary>
	/// These are static fields rather than const because a const cannot be changed. The static
	/// constructor turns them into "PageMain_B" and "PageInGameEndless_B" before any code reads
	/// them.
	/// </summary>
	public static string PageMain = "PageMain";
	public static string PageInGameEndless = "PageInGameEndless";

	static UIConfig()
	{ 
		PageMain += "_B";
		PageInGameEndless += "_B";
	}

}

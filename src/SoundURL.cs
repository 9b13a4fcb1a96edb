/*
 * Holds the string keys of background music and sound effects as public static fields, and builds
 * the color-change effect key from a ColorState. The fields are not readonly, so any code may
 * reassign them.
 */
using UnityEngine;
using jalriNor.Cs;

public class SoundURL
{
	public static string BGM_MAIN = "m_bgm";
	public static string FX_CAR = "fx_car";
	public static string FX_BUTTON = "fx_button";
	public static string FX_SWITCH_PAGE = "fx_switch_page";
	public static string FX_COIN = "fx_coin";
	public static string FX_LOSE = "fx_lose";
	public static string FX_NEWROUND = "fx_newround";
	public static string FX_SPEEDUP = "fx_speedup";
	public static string FX_LITTLE_SPEEDUP = "fx_little_speedup";
	public static string FX_FLY = "fx_fly";
	public static string FX_SPSCORE = "fx_spscore";
	public static string FX_START1 = "fx_start1";
	public static string FX_START2 = "fx_start2";
	public static string FX_WIN = "fx_win";
	public static string FX_SCORE = "fx_score";
	public static string FX_SCORE1 = "fx_score1";
	public static string FX_SCORE2 = "fx_score2";
	public static string FX_SCORE3 = "fx_score3";
	public static string FX_SCORE4 = "fx_score4";
	public static string FX_SCORE5 = "fx_score5";
	public static string FX_SCORE6 = "fx_score6";
	public static string FX_REWARD = "fx_reward";
	public static string FX_BOOM = "fx_boom";
	
	/// <summary>
	/// RED gives fx_change_red and BLUE gives fx_change_blue. Every other ColorState value falls
	/// through to fx_change_yellow.
	/// </summary>
	public static string GetChangeURL(ColorState color)
	{
		string url = "fx_change_";
		if (color == ColorState.RED) {
			url += "red";
		} else if (color == ColorState.BLUE) {
			url += "blue";
		} else {
			url += "yellow";
		}
		return url;
	}
}

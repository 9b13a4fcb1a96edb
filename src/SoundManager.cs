/*
 * Wraps the base sound manager so music and effects play only while their settings allow, and
 * turns gameplay events into sounds and device vibration. Both flags are seeded from GameContext
 * in Awake and kept in sync by a listener until OnDestroy. Coloured collisions step through a
 * numbered run of score sounds that restarts whenever the colour changes.
 */
using game;
using game.mode;
using UnityEngine;
using jalriNor;
using jalriNor.Cs;

using Control;
using Song.Unity;
using Song.Unity.Sound;

public class SoundManager : AbsSoundManager<SoundManager>
{

    /// <summary>
    /// Copies of setting_music and setting_sound; PlayMusic and PlaySound check these rather than
    /// GameContext.
    /// </summary>
    public bool canPlayMusic = false;
    public bool canPlaySound = false;

    public override void Awake()
    {
        base.Awake();

        canPlayMusic = GameContext.Instance.setting_music;
        canPlaySound = GameContext.Instance.setting_sound;

        GameContext.Instance.RegisterKvListener<bool>("setting_music", OnToggle);
        GameContext.Instance.RegisterKvListener<bool>("setting_sound", OnToggle);
    }

    private void OnDestroy()
    {
        GameContext.Instance.UnregisterKvListener<bool>("setting_music", OnToggle);
        GameContext.Instance.UnregisterKvListener<bool>("setting_sound", OnToggle);
    }

    private void OnToggle(string key, bool oldValue, bool newValue, params object[] messages)
    {
        switch (key)
        {
            case "setting_music":
                // Turning music off stops BGM_MAIN at once; turning it on starts nothing, so the
                // track returns only on a later PlayMusic or SetBgm call.
                canPlayMusic = newValue;
                if (canPlayMusic) { }
                else
                    StopMusic(SoundURL.BGM_MAIN);
                break;

            case "setting_sound":
                // Only gates future PlaySound calls; effects already playing are left alone.
                canPlaySound = newValue;
                break;
        }
    }

    public override void PlayMusic(string name)
    {
        if (canPlayMusic)
        {
            base.PlayMusic(name);
        }
    }

    public override void PlaySound(string name, bool restart = false)
    {
        if (canPlaySound) {
            base.PlaySound(name, restart);
        }
        
    }

    /// <summary>
    /// Last coloured collision event; a different colour resets collideIndex to 0.
    /// </summary>
    public GameEvent curColorEnt = GameEvent.None;

    /// <summary>
    /// Only its length (7) is read, as the wrap point for collideIndex; the names actually played
    /// come from GetScoreSound.
    /// </summary>
    private string[] collideSounds = { SoundURL.FX_SCORE, SoundURL.FX_SCORE1,
        SoundURL.FX_SCORE2,SoundURL.FX_SCORE3,SoundURL.FX_SCORE4,SoundURL.FX_SCORE5,SoundURL.FX_SCORE6};
    private int collideIndex = 0;

    public void OnGameEvent(GameEvent ent)
    {
        switch (ent)
        {
            case GameEvent.ChangeColor:
                DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.Medium);
                // The change sound is picked from the car's current ColorState.
                PlaySound(SoundURL.GetChangeURL(Song.Unity.SingletonScript<Control.GameManager>.Instance.Car.apperance.ColorState), true);
                break;

            case GameEvent.CollideSpecialRed: 
            case GameEvent.CollideSpecialYellow: 
            case GameEvent.CollideSpecialBlue:
                PlaySound(SoundURL.FX_SPSCORE, true);
                DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.Heavy);
                break;

            case GameEvent.OnFail:
                DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.HeavyLong);
                PlaySound(SoundURL.FX_BOOM);
                break;

            case GameEvent.OnWin:
                PlaySound(SoundURL.FX_WIN, true);
                break;

            case GameEvent.CollideRed:
            case GameEvent.CollideYellow:
            case GameEvent.CollideBlue:
                DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.Light);
                // Example: red, red, red, blue plays fx_red1, fx_red2, fx_red3, then fx_blue1;
                // after seven of one colour the index wraps to 0, so an eighth red replays
                // fx_red1.
                if (curColorEnt != ent)
                {
                    collideIndex = 0;
                }
                curColorEnt = ent;

                PlaySound(GetScoreSound(ent, collideIndex), true);
                collideIndex =  (collideIndex  + 1) % collideSounds.Length;
                break;

            case GameEvent.CollideGas:
                DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.Light);
                PlaySound(SoundURL.FX_LITTLE_SPEEDUP, true);
                break;

            case GameEvent.CollideScoreEmtpy:
                DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.Light);
                break;

            case GameEvent.CollideCoin:
                DoodlePlatform.Vibrate(DoodlePlatform.VibrateLevel.Light);
                break;

            // OnNewRoad and Miss are recognised but trigger nothing.
            case GameEvent.OnNewRoad:
                break;

            case GameEvent.SpeedUp:
                PlaySound(SoundURL.FX_SPEEDUP, true);
                break;

            case GameEvent.Miss:
                break;
        }
    }

    public string GetScoreSound(GameEvent ent, int idx)
    {
        string color = string.Empty;
        if (ent == GameEvent.CollideBlue)
        {
            color = "fx_blue";
        }
        else if (ent == GameEvent.CollideYellow)
        {
            color = "fx_yellow";
        }
        else
        {
            // Any event other than blue or yellow, collision or not, falls back to red.
            color = "fx_red";
        }

        // idx is zero-based, so the names run from 1 to 7.
        return string.Format("{0}{1}", color, idx + 1);
    }

    public void SetBgm(bool play)
    {
        // Plays only when both the music setting and play are true; otherwise BGM_MAIN is stopped.
        if (GameContext.Instance.setting_music && play != false)
        {
            // PlayMusic still checks canPlayMusic, which OnToggle keeps equal to the setting.
            PlayMusic(SoundURL.BGM_MAIN);
        }
        else
        {
            StopMusic(SoundURL.BGM_MAIN);
        }
    }

    public void ResetGame()
    {
        // Resets only the position in the run; curColorEnt is kept, but the next collision still
        // plays sound 1.
        collideIndex = 0;
    }
}

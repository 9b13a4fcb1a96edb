/*
 * Central game-flow singleton that owns the active mode controller and the player car, and drives
 * start, stop, win, fail, revive, pause and mode switches. Mode changes go through ChangeGameMode,
 * which exits the old controller and enters the new one. Entry points wrap that in a loading-page
 * transition, then reset state and show the mode's UI. Win and fail stop the car and open result
 * pages from delayed coroutines. A DOTween sequence plus the Unvincible flag gives a timed grace
 * period after revive, and KillSeq cancels it on reset, win, fail and revive.
 */
using Car;
using Control;
using DG.Tweening;
using game.mode;
using Game;
using Song.Debug;
using Song.Unity;
using Song.Unity.UI;
using SpeedCar.FingerInput;
using System;
using System.Collections;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;

namespace Control
{
    public class GameManager : SingletonScript<GameManager>
    {
        [EnumLabel("游戏模式", new int[] { 1, 2, 3, 4, 5 })]
        public GameMode gameMode = GameMode.Endless;

        /// <summary>
        /// Assigned by ChangeGameMode. MissionScore, MissionTime, GameTime, the road-config
        /// listener and the choice of result page all read it, so a mode must have been entered
        /// first.
        /// </summary>
        public AbsGameModeController currentGameMode;

        /// <summary>
        /// While true, OnFail returns at once, so crashes during the revive grace period are
        /// ignored. The property below also toggles the shield visual, but SetUnvincible sets only
        /// this field.
        /// </summary>
        [SerializeField]
        private bool unvincible;

        public bool Unvincible
        {
            get { return unvincible; }
            set
            {
                unvincible = value;
                // Keeps the car's shield visual in step with the flag. KillSeq relies on this to
                // hide the shield when it cancels the grace period.
                Car.apperance.SetHudun(value);
            }
        }

        public int MissionScore { get { return currentGameMode.MissionScore; } }
        public float MissionTime { get { return currentGameMode.MissionTime; } }
        public float GameTime { get { return currentGameMode.GameTime; } }

        /// <summary>
        /// Null outside classic mode. ChangeGameMode overwrites it on every switch, and the classic
        /// result pages receive it.
        /// </summary>
        public ClassicLevel levelConfig;

        public CarManager Car;

        public void SetUnvincible()
        {
            unvincible = true;
        }

        public override void Awake()
        {
            base.Awake();

            // Falls back to the object tagged Car when none is assigned in the inspector. That
            // object must carry a CarManager.
            if (Car == null)
            {
				Car = GameObject.FindWithTag ("Car").GetComponent<CarManager> ();
            }

            // Before any mode runs, this clears grace state, hides the speed-up indicator and
            // resets the context values.
            ResetGame();

            // Re-skins the road whenever the road_config value changes in GameContext.
            Singleton<GameContext>.Instance.RegisterKvListener<string>("road_config", Listener);
        }

        private void Listener(string key, string oldValue, string newValue, object[] messages)
        {
            // Reapplies the road skin through the active mode and resets the colour theme to blue,
            // so currentGameMode must already be set.
            currentGameMode.SetRoadSkin();
			ColorThemeManager.Instance.SetTheme(ColorState.BLUE);
        }

        public void StartGame()
        {
            // The run is marked live before the car starts. ResetGame also kills any leftover
            // grace sequence.
            isGameFinished = false;
            ResetGame();
            SingletonComponent<SpeedCarFingerInput>.Instance.Reset();
            Car.Play();
            SoundManager.Instance.PlaySound(SoundURL.FX_START1);
            SoundManager.Instance.SetBgm(true);
        }

        public void OnStop()
        {
            // isGameFinished is shared state that win and fail both set through this method.
            isGameFinished = true;
            Car.Stop();

            SoundManager.Instance.SetBgm(false);
        }

        public void OnWin()
        {
            MessageCenter.SendMessage("EndlessB_Win", null);

            // Cancels any revive grace before the win effects, so the shield and the flag are both
            // off.
            KillSeq();
            OnStop();
            UIManager.Instance.Close("FixedBtnPause");
            // The result page appears after 2 seconds of scaled time, so a zero time scale holds
            // it back.
            StartCoroutine(WinRestartC());
            GameEventHandler.Instance.Notify(GameEvent.OnWin);
            Singleton<GameContext>.Instance.level_finish_count++;

            Car.apperance.WinEffect();
            Car.ClassicWinFovEffect();

            // UpdateDailyBonus in DataManager sets daily_first_complete on the first login of a
            // day. The first win or fail after that consumes it and adds one login_finish_count.
            if (Singleton<GameContext>.Instance.daily_first_complete)
            {
                Singleton<GameContext>.Instance.login_finish_count++;
                Singleton<GameContext>.Instance.daily_first_complete = false;
            }
        }

        public void OnFail(bool isTimeOut = false)
        {
            // The grace check comes first. While invincible nothing below runs, not even KillSeq,
            // so the revive sequence keeps going.
            if (unvincible)
            {
                return;
            }

            KillSeq();
            if (Singleton<GameContext>.Instance.daily_first_complete)
            {
                Singleton<GameContext>.Instance.login_finish_count++;
                Singleton<GameContext>.Instance.daily_first_complete = false;
            }

            // A time-out fail plays no crash effect.
            if (!isTimeOut)
            {
                Car.FailedCrashEffect();
            }

            // Closes every open page, but only when a UI manager exists.
            if (UIManager.Instance)
            {
                UIManager.Instance.CloseAll();
            }

            OnStop();

            GameEventHandler.Instance.Notify(GameEvent.OnFail);

            // The revive or fail page opens half a second later from FailRestartC.
            StartCoroutine(FailRestartC());
        }

		/// <summary>
		/// True after OnStop; cleared by StartGame, OnRevive and ReviveStart.
		/// </summary>
		public bool isGameFinished;
		
		private IEnumerator FailRestartC()
		{
			// Waits half a second of scaled time before the lose sound and the page.
			yield return new WaitForSeconds(0.5f);

            SoundManager.Instance.PlaySound(SoundURL.FX_LOSE, true);

			if (gameMode == GameMode.Endless)
			{
                // Endless analytics send the root object name of the current road section, the lap
                // count from context and the distance truncated to an int; for example, 123.9 is
                // sent as "123".
                Singleton<FlurryLogger>.Instance.Endless_fail(Car.curLevelSection.transform.root.name, Singleton<GameContext>.Instance.level_circle.ToString(), ((int)Car.follower.curDistance).ToString());

				// Players with a login_count of 5 or less also get a separate death event.
				if (Singleton<GameContext>.Instance.login_count <= 5)
				{
                    Singleton<FlurryLogger>.Instance.Firstday_Die(Car.curLevelSection.transform.root.name);
				}
			}

            // Picks the follow-up page by controller type. Classic mode passes its level to the
            // fail page.
            if (currentGameMode is EndlessModeController)
            {
                UIManager.Instance.Show("PageRevive");
            }
            else if (currentGameMode is EndlessModeController_B)
            {
                UIManager.Instance.Show("PageRevive_B");
            }
            else if (currentGameMode is ClassicModeController)
            {
                UIManager.Instance.Show("PageChallengeFail", levelConfig);
            }
		}

        private IEnumerator WinRestartC()
        {
            yield return new WaitForSeconds(2f);

            // After a 2 s wait, classic mode and Endless B each get their own win page.
            if (currentGameMode is ClassicModeController)
            {
                UIManager.Instance.Show("PageChallengeWin", levelConfig);
            }

            if (IsEndlessB())
            {
                UIManager.Instance.Show("PageEndlessWin");
            }
        }

        public void OnRevive()
        {
            // KillSeq clears Unvincible, so it must run before the flag is set again here. The
            // reverse order would leave the car vulnerable during the revive.
            KillSeq();
            Unvincible = true;//初始无敌状态
            UIManager.Instance.CloseAll();
            UIManager.Instance.Show(UIConfig.PageInGameEndless);
            // The car is not restarted here; ReviveStart plays it.
            UIManager.Instance.Show("FixedReviveTapToStart");

            SingletonComponent<SpeedCarFingerInput>.Instance.Reset();
            isGameFinished = false;

            Car.apperance.Reset();
        }

        public void ReviveStart()
        {
            SingletonComponent<SpeedCarFingerInput>.Instance.Reset();
            // Grace timeline: the shield stays solid for 2 s, then six steps of 1/6 s flash it off
            // and on three times. Unvincible turns false 2 + 6 × 1/6 = 3 s after the start.
            float delay = 1.0f/6f;
            // The callbacks call SetHudun directly, so only the visual flickers and the unvincible
            // field stays true until the last step. DOTween runs on scaled time, so OnPause
            // freezes this sequence too.
            seqUnvincible = DOTween.Sequence().AppendInterval(2).AppendCallback(delegate() {
				Car.apperance.SetHudun(false);
				}).AppendInterval(delay).AppendCallback(delegate() {
					Car.apperance.SetHudun(true);
				}).AppendInterval(delay).AppendCallback(delegate() {
					Car.apperance.SetHudun(false);
				}).AppendInterval(delay).AppendCallback(delegate() {
					Car.apperance.SetHudun(true);
				}).AppendInterval(delay).AppendCallback(delegate() {
					Car.apperance.SetHudun(false);
				}).AppendInterval(delay).AppendCallback(delegate() {
					Car.apperance.SetHudun(true);
				}).AppendInterval(delay).AppendCallback(delegate() {
					Unvincible = false;
                });

            Car.Play();
            SoundManager.Instance.PlaySound(SoundURL.FX_START1);
            SoundManager.Instance.SetBgm(true);
            isGameFinished = false;
        }

        /// <summary>
        /// Handle to the running grace sequence; null when none is running.
        /// </summary>
        Sequence seqUnvincible;
        public void KillSeq()
        {
            if (seqUnvincible != null)
            {
                // Killing stops the remaining callbacks, so a cancelled sequence can never turn
                // the shield back on or clear the flag later.
                seqUnvincible.Kill();
                seqUnvincible = null;
            }
            // Runs even when no sequence exists, so every KillSeq call leaves the car vulnerable
            // and the shield hidden.
            Unvincible = false;
        }

        public void OnPause()
        {
            // A zero time scale also freezes the WaitForSeconds coroutines and scaled tweens used
            // in this class.
            Time.timeScale = 0;
            SoundManager.Instance.SetBgm(false);
            UIManager.Instance.Show("DlgPause");
        }

        public void OnContinue()
        {
			// Restores normal speed and music only; the pause dialog is not closed here.
			Time.timeScale = 1;
            SoundManager.Instance.SetBgm(true);
        }

        public void ReStart()
        {
            KillSeq();
            ResetGame();
        }

        public void ResetGame()
        {
            KillSeq();
            // Sends the speed-up indicator its hide state, the same message as SpeedUpEnd.
            MessageCenter.SendMessage("speedup", new KeyValuesUpdate("hide", false));
            Singleton<GameContext>.Instance.ResetKv();
        }

        public void SpeedUpStart()
        {
            MessageCenter.SendMessage("speedup", new KeyValuesUpdate("show", true));
        }

        public void SpeedUpEnd()
        {
            MessageCenter.SendMessage("speedup", new KeyValuesUpdate("hide", false));
        }

        public bool IsTimeMode()
        {
            // True only for the two timed modes.
            return gameMode == GameMode.TimeCircle || gameMode == GameMode.TimeScore;
        }

        public void ReturnHome()
        {
            ResetGame();

            SoundManager.Instance.SetBgm(false);
            UIManager.Instance.CloseAll();
            FixedLoadingPage page = UIManager.Instance.GetPage<FixedLoadingPage>();
            // Transit receives two callbacks: the first switches to the Endless B mode, the second
            // shows the main page.
            page.Transit(()=>{GoEndless();}, ()=>{UIManager.Instance.Show(UIConfig.PageMain);});
        }

        public void ReturnChallenge()
        {
            ResetGame();

            SoundManager.Instance.SetBgm(false);
            UIManager.Instance.CloseAll();
            FixedLoadingPage page = UIManager.Instance.GetPage<FixedLoadingPage>();
            // Same flow as ReturnHome, except the second callback opens the challenge page. Both
            // return to Endless B as the underlying mode.
            page.Transit(() => { GoEndless(); }, () => { UIManager.Instance.Show("PageChallenge"); });
        }

        public void GoEndless()
        {
            ChangeGameMode(EndlessModeController_B.Instance);
        }

        public void GoChallenge(ClassicLevel level)
        {
            ChangeGameMode(ClassicModeController.Instance, level);
        }

        public void GoRace()
        {
            ChangeGameMode(RaceModeController.Instance);
        }

        private void ChangeGameMode(AbsGameModeController gameMode, ClassicLevel level = null)
        {
            // The car is stopped first, whatever mode follows.
            Car.Stop();

            // Exit runs only when the controller changes. Choosing the same controller again skips
            // Exit but still calls Enter below.
            if (currentGameMode != gameMode)
            {
                if (currentGameMode != null)
                {
                    currentGameMode.Exit();
                }
            }

            currentGameMode = gameMode;
            // Always overwritten, so leaving classic mode sets the level back to null.
            levelConfig = level;

            // Both endless controllers map to GameMode.Endless, which FailRestartC checks before
            // sending endless analytics.
            if (currentGameMode is EndlessModeController || currentGameMode is EndlessModeController_B)
            {
                this.gameMode = GameMode.Endless;
                currentGameMode.Enter();
            }
            else if (currentGameMode is ClassicModeController)
            {
                // A classic level carries its own mode number, cast straight to GameMode, so level
                // must not be null on this path.
                this.gameMode = (GameMode)level.gameMode;
                currentGameMode.Enter(level);
            }
            else if (currentGameMode is RaceModeController)
            {
                this.gameMode = GameMode.Race;
                currentGameMode.Enter();
            }
        }

        public void StartRace()
        {
            SpeedLevel level = new SpeedLevel();
            level.gameMode = (int)Control.GameMode.Race;

            FixedLoadingPage page = UIManager.Instance.GetPage<FixedLoadingPage>();
            page.Transit(() =>
            {
                GoRace();
            }, () =>
            {
                // After the transition the state is reset, then an AI component is added only if
                // missing and pointed at the car and the current section's AI nodes.
                ResetGame();

                var ai = Car.gameObject.AddMissingComponent<CarAI>();
                ai.car = Car;
                ai.SetAINodes(Car.curLevelSection.aiNodes);

                RaceModeController.Instance.ShowInGameUI();
            });
        }

        public void StartChallengeLevel(ClassicLevel classicLevel)
        {
            FixedLoadingPage page = UIManager.Instance.GetPage<FixedLoadingPage>();
            page.Transit(() =>
            {
                // firstStart is consumed once and written back to the model, so the first-enter
                // event fires only once per level.
                if (classicLevel.firstStart)
                {
                    Singleton<FlurryLogger>.Instance.Classic_first_enter(classicLevel.name);
                    classicLevel.firstStart = false;
                    SingletonScript<GameModel>.Instance.model.Update<ClassicLevel>(classicLevel);
                }

                Singleton<FlurryLogger>.Instance.Classic_enter(classicLevel.name);
                GoChallenge(classicLevel);
            }, () =>
            {
                // ResetGame runs after the mode has entered, and then the classic in-game UI is
                // shown.
                ResetGame();
                ClassicModeController.Instance.ShowInGameUI();
            });

        }

        public void StartSpeedLevel(SpeedLevel speedLevel)
        {
			
        }

        [Serializable]
        public class Word
        {
            public WordState word;
            public int count;
        }

        /// <summary>
        /// Compares the reference with the Endless B singleton rather than checking the type.
        /// </summary>
        public bool IsEndlessB() { return currentGameMode == EndlessModeController_B.Instance; }

    }
}

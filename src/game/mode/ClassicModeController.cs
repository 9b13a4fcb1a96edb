using Control;
using jalriNor.Cs;
using jalriNor.Excel;
using player.Util;
using Song.Unity;
using Song.Unity.UI;

namespace game.mode
{
    /// <summary>
    /// A challenge level: its maps (ClassicLevel.levelInfo, names split by commas) and its goal:
    /// MissionScore points, counted as roads in TimeCircle and as hits otherwise, within MissionTime
    /// seconds in the time modes. TimeCircle repeats the maps; in the other modes the end of the
    /// last map fails the level.
    /// </summary>
    public class ClassicModeController : AbsGameModeController
    {
        static ClassicModeController instance;

        public static ClassicModeController Instance
        {
            get { return GetInstance(ref instance); }
        }

        ClassicLevel level;

        public override int MissionScore { get { return level.maxScore; } }
        public override float MissionTime { get { return level.maxTime; } }

        GameMode Mode { get { return (GameMode)level.gameMode; } }

        protected override bool Loop { get { return Mode == GameMode.TimeCircle; } }

        /// <summary>
        /// Enters the last level again.
        /// </summary>
        public override void Enter()
        {
            Enter(level);
        }

        public override void Enter(ClassicLevel level)
        {
            this.level = level;
            LoadMaps(level.levelInfo.Split2StringTrim(','));
        }

        public override void ShowInGameUI()
        {
            UIManager.Instance.CloseAll();
            UIManager.Instance.Show(UIConfig.PageInGameClassic, level);
        }

        protected override void OnScore()
        {
            if (Mode != GameMode.TimeCircle)
            {
                base.OnScore();
                CheckWin();
            }
        }

        public override void OnRoadEndReach()
        {
            base.OnRoadEndReach();
            if (Mode == GameMode.TimeCircle)
            {
                ++Singleton<GameContext>.Instance.level_score;
                CheckWin();
            }
        }

        void CheckWin()
        {
            if (Singleton<GameContext>.Instance.level_score >= MissionScore)
            {
                SingletonScript<GameManager>.Instance.OnWin();
            }
        }

        protected override void OnLevelEnd()
        {
            SingletonScript<GameManager>.Instance.OnFail(true);
        }

        protected override void Update()
        {
            base.Update();
            if (Car.IsPlaying && SingletonScript<GameManager>.Instance.IsTimeMode() && gameTime >= MissionTime)
            {
                SingletonScript<GameManager>.Instance.OnFail(true);
            }
        }
    }
}

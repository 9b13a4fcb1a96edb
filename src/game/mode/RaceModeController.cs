using Config.JsonConfig;
using jalriNor.Cs;
using Song.Unity.UI;

namespace game.mode
{
    /// <summary>
    /// The race: the maps of the player's endless level repeat while CarAI picks the lanes.
    /// </summary>
    public class RaceModeController : AbsGameModeController
    {
        static RaceModeController instance;

        public static RaceModeController Instance
        {
            get { return GetInstance(ref instance); }
        }

        protected override bool Loop { get { return true; } }

        public override void Enter()
        {
            LoadMaps(JsonConfig.Instance.endlessJson.GetMaps(Singleton<GameContext>.Instance.endless_b_level));
        }

        /// <summary>
        /// The page gets a message, so it keeps its tap-to-start prompt.
        /// </summary>
        public override void ShowInGameUI()
        {
            UIManager.Instance.Show(UIConfig.PageInGameRace, true);
        }
    }
}

using Config.JsonConfig;
using jalriNor.Cs;
using Song.Unity.UI;

namespace game.mode
{
    /// <summary>
    /// The home mode: the player's endless level (GameContext.endless_b_level) is a row of maps
    /// from the #Endless sheet; reaching the end of its last map wins the level.
    /// </summary>
    public class EndlessModeController_B : AbsGameModeController
    {
        static EndlessModeController_B instance;

        public static EndlessModeController_B Instance
        {
            get { return GetInstance(ref instance); }
        }

        public override void Enter()
        {
            LoadMaps(JsonConfig.Instance.endlessJson.GetMaps(Singleton<GameContext>.Instance.endless_b_level));
        }

        public override void ShowInGameUI()
        {
            UIManager.Instance.CloseAll();
            UIManager.Instance.Show(UIConfig.PageInGameEndless);
        }
    }
}

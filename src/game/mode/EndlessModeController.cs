using Config.JsonConfig;
using jalriNor.Cs;
using Song.Unity.UI;

namespace game.mode
{
    /// <summary>
    /// The first endless mode: the maps of the player's endless level repeat without end, and the
    /// run goes on until the car fails.
    /// </summary>
    public class EndlessModeController : AbsGameModeController
    {
        protected override bool Loop { get { return true; } }

        public override void Enter()
        {
            LoadMaps(JsonConfig.Instance.endlessJson.GetMaps(Singleton<GameContext>.Instance.endless_b_level));
        }

        public override void ShowInGameUI()
        {
            UIManager.Instance.Show("PageInGameEndless");
        }
    }
}

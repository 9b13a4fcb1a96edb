using brinenor.scene;
using Config.JsonConfig;
using Control;
using Song.Unity.GameObjects;
using Song.Unity.UI;
using Object = UnityEngine.Object;

namespace Game
{
    /// <summary>
    /// Preload of the "playing" scene: the data model, the JSON sheets, the object pools, the UI
    /// forms and sound. The steps are queued once in Awake, so entering the scene again does not
    /// queue them twice.
    /// </summary>
    public class MainLoadingHelper : BaseLoadingHelper<MainLoadingHelper>
    {
        public override void Awake()
        {
            base.Awake();
            AddProcess(() => Load(GameModel.Instance));
            AddProcess(() => JsonConfig.Instance.Init());
            AddProcess(() => ObjectPoolMgr.Instance.Init());
            AddProcess(() => UIManager.Instance.PreLoadUI());
            AddProcess(() => Load(SoundManager.Instance));
        }

        /// <summary>
        /// Reading a singleton's Instance creates it, and its Awake loads what it holds.
        /// </summary>
        static void Load(Object script)
        {
        }

        /// <summary>
        /// Enters the home as GameManager.ReturnHome does: endless B is loaded behind the loading
        /// page, which then closes over the main page.
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();
            UIManager.Instance.GetPage<FixedLoadingPage>().Transit(() => { GameManager.Instance.GoEndless(); },
                () => { UIManager.Instance.Show(UIConfig.PageMain); });
        }
    }
}

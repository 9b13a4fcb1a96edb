/*
 * Startup singleton that waits one frame in Start, then hides the splash, turns input on and
 * switches to the "playing" scene.
 */
using System.Collections;
using brinenor.scene;

namespace Game {
    public class GameLaunch : SingletonComponent<GameLaunch> {

        protected override void Awake () {
            base.Awake ();
        }

        IEnumerator Start () {

            yield return null;

            OnUpdateComplete ();
        }

        //资源更新成功后使用该函数进入播放场景
        void OnUpdateComplete () {

            DoodlePlatform.HideSplash ();

            DoodlePlatform.EnableInput (true);

            SceneSwitcher.Instance.EnterScene ("playing");
        }
    }
}

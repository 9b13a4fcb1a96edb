/*
 * Quit confirmation screen. "Yes" calls the platform exit hook, sets the screen to never sleep and
 * quits the application; "no" returns to the previous form through UIManager.Last.
 */
using Song.Unity.UI;
using UnityEngine;

namespace UI.UIForms
{
    public class PageQuit : FullScreenUIForm
    {
        public PageQuit()
        {
        }
        
        public override void Awake()
        {
            base.Awake();
        }

        public override void OnClick(GameObject go)
        {
            switch (go.name)
            {
                //退出
                case "btn_yes":
                {
                    DoodlePlatform.onExitGame();
                    Screen.sleepTimeout = SleepTimeout.NeverSleep;
                    Application.Quit();
                }
                break;
                // 继续
                case "btn_no":
                {
                    UIManager.Instance.Last();
                    break;
                }
                default:
                break;
            }
        }
    }
}

/*
 * Drives the race-mode HUD. Show keeps the tap-to-start prompt only when messages are passed. A
 * tap on the background collider hides the prompt, starts the game and starts the car's CarAI.
 */
using Control;
using Game;
using jalriNor.Unity.GameObjects;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UI.UIForms
{
    public class PageInGameRace : FullScreenUIForm
    {
        private UILabel lbRank;

        private GameObject tapToStart;
		private GameObject collideBg;

        public bool isStart;



        public override void Awake()
        {
            base.Awake();
            showBanner = false;
            lbRank = transform.FindComponent<UILabel>("lb_rank");
			collideBg = transform.FindChildRecursive("collider_bg").gameObject;
			tapToStart = transform.FindChildRecursive("lb_tap_to_start").gameObject;
        }

        public override void OnClick(GameObject go)
        {
            switch (go.name)
            {
                case "collider_bg":
                    HideStart();
                    SingletonScript<GameManager>.Instance.StartGame();
                    // The CarAI component is taken from the game manager's car and played after
                    // the game has started.
                    SingletonScript<GameManager>.Instance.Car.GetComponent<Car.CarAI>().Play();
                    break;
            }
        }

        public override void Show(params object[] messages)
        {
            base.Show(messages);


            if (messages.Length > 0)
            {
            }
            else
            {
				// With no messages, the prompt and its collider are hidden at once, so nothing
				// waits for a tap.
				HideStart();
            }
			DoodlePlatform.SetBanner(false);
            SingletonScript<UIManager>.Instance.Show("FixedBtnPause");

            if (Release.openUIDebug)
            {
                SingletonScript<UIManager>.Instance.Show("FixedDebug");
            }
        }

		private void HideStart()
		{
			tapToStart.SetActive(false);
			collideBg.SetActive(false);
		}
    }
}

/*
 * Drives one reward-video button. A click asks UnityAdsHelper to show an ad for the button's key,
 * and each onVideoAds event from the helper refreshes the widgets. Whether the button appears
 * depends on the helper's per-key count limit, while the event's flag only switches colours
 * between white and gray. The handler is added in Start and removed in OnDestroy so that a
 * destroyed button is not left subscribed.
 */
using UnityEngine;
using Song.Unity;

namespace Song.Doodle
{
    public class UnityAdsAdapter : MonoBehaviour 
    {
        public UILabel free;
        public UILabel count;
        public UISprite icon;
        public UISprite videoIcon;
        public UISprite btn;
        public string key = UnityAdsHelper.TYPE_GOLD;

        private void Start()
        {
            SingletonScript<UnityAdsHelper>.Instance.onVideoAds += OnVideoAds ;
            UIEventListener .Get (btn .gameObject ).onClick +=OnClick ;
        }

        private void OnDestroy()
        {
            SingletonScript<UnityAdsHelper>.Instance.onVideoAds -= OnVideoAds ;
        }

        public void OnClick(GameObject go)
        {
            SingletonScript<UnityAdsHelper>.Instance.ShowUnityAds(key);
        }

        /// <summary>
        /// Changes only the key. The widgets keep their current state until the next onVideoAds
        /// event arrives.
        /// </summary>
        public void Reset(string key)
        {
            this.key = key;
        }

        public void OnVideoAds(bool available)
        {
            if( SingletonScript<UnityAdsHelper>.Instance.IsKeyAvailable(key) )
            {
				free.enabled = true ;
				count.enabled = true;
                // Text and icon are set only for TYPE_GOLD and TYPE_SAVEME. Any other key keeps
                // the previous label text and icon state.
                if (key == UnityAdsHelper.TYPE_GOLD)
                {
					icon .enabled =true ;
                    count.text = "+5";
                }
                else if( key == UnityAdsHelper.TYPE_SAVEME )
                {
                    count.text = "Save Me";
					icon .enabled =false ;
                }
				videoIcon .enabled =true ;
				btn .enabled =true ;
				btn .collider .enabled =true ;

                // An event with false turns the button gray but leaves its collider enabled, so
                // the button can still be clicked.
                free.color = !available ? Color.gray : Color.white;
                count.color = !available ? Color.gray : Color.white;
                icon.color = !available ? Color.gray : Color.white;
                videoIcon.color = !available ? Color.gray : Color.white;
                btn.color = !available ? Color.gray : Color.white;

            }else
            {
                free.enabled = false;
                count.enabled = false;
                icon.enabled = false;
                videoIcon.enabled = false;
                btn.enabled = false;
                btn .collider .enabled =false ;
            }
        }
    }

}

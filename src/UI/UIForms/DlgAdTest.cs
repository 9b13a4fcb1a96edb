/*
 * Test popup with buttons for a video ad, an interstitial, banner toggling and closing.
 */
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using jalriNor.Excel;

namespace UI.UIForms
{
    public class DlgAdTest : PopUpUIForm {

        bool banner = true;

        public override void OnClick(GameObject go)
        {
            switch (go.name)
            {
                case "Setting_Label_x":
                    SingletonScript<UIManager>.Instance.Last();
                    break;
                case "btn_video_ad":
                    DoodlePlatform.ShowVideoAds();
                    break;
                case "btn_banner":
                    // The current flag is sent before it is flipped, so presses alternate between
                    // true and false, starting with true.
                    DoodlePlatform.SetBanner(banner);
                    banner = !banner;
                    break;
                case "btn_interval":
                    DoodlePlatform.ShowInterstitial();
                    break;
            }
        }
	}
}

/*
 * Forwards taps on two arrow buttons to the PageSkin that UIManager returns, keeping no paging
 * state here; the tapped GameObject's name selects the call.
 */
using UnityEngine;
using Song.Unity.UI;

namespace UI.UIForms
{
    /// <summary>
    /// Page arrows of the skin shop: "btn_pre_page" and "btn_next_page" turn PageSkin's list.
    /// </summary>
    public class FixedSkinNavi : FixedUIForm
    {
        public override void Awake()
        {
            base.Awake();
            Type.showType = UIFormShowType.Normal;
        }

        public override void OnClick(GameObject go)
        {
            // Any name other than the two arrows falls to default and is ignored.
            switch (go.name)
            {
                case "btn_pre_page":
                    UIManager.Instance.GetPage<PageSkin>().PrePage();
                    break;
                case "btn_next_page":
                    UIManager.Instance.GetPage<PageSkin>().NextPage();
                    break;
                default:
                    break;
            }
        }
    }
}

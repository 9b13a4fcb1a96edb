/*
 * Concrete form for the top-camera layer at the fixed depth, without a banner. All its input
 * handlers are empty, and the back key still goes to UIManager.Last.
 */
using UnityEngine;

namespace Song.Unity.UI
{
    public class TopCameraUIForm : BaseUIForm
    {
        public TopCameraUIForm() { }

        public override void Awake()
        {
            base.Awake();
            showBanner = false;
            Type.formType = UIFormType.TopCamera;
            panel.depth = FixedDepth;
        }
        public override void OnClick(GameObject go)
        {
        }

        public override void OnDrag(GameObject go, Vector2 delta)
        {
        }

        public override void OnPress(GameObject go, bool pressed)
        {
        }

        public override void OnHover(GameObject go, bool isOver)
        {

        }
    }
}

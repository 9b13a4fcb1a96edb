/*
 * Base for fixed-layer widgets: shows no banner, uses the Fixed type at depth 10, ignores the back
 * key and leaves drag, press and hover empty.
 */
using UnityEngine;

namespace Song.Unity.UI
{
    public abstract class FixedUIForm : BaseUIForm
    {
        protected FixedUIForm() { }

        public override void Awake()
        {
            base.Awake();
            showBanner = false;
            Type.formType = UIFormType.Fixed;
            panel.depth = FixedDepth;
        }
        public override void ClickBackKey()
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

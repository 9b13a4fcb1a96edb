/*
 * Base for full-page forms at the lowest depth; closing a page also closes five named fixed
 * widgets through UIManager.
 */
using UnityEngine;
using DG.Tweening;

namespace Song.Unity.UI
{
    public abstract class FullScreenUIForm : BaseUIForm
    {
        protected FullScreenUIForm() { }
        public override void Awake()
        {
            base.Awake();
            Type.formType = UIFormType.Page;
            panel.depth = FullScreenDepth;
        }
        public override void Close()
        {
            base.Close();
            SingletonScript<UIManager>.Instance.Close("FixedCoin");
            SingletonScript<UIManager>.Instance.Close("FixedBtnPause");
            SingletonScript<UIManager>.Instance.Close("FixedBtnBack");
            SingletonScript<UIManager>.Instance.Close("FixedScoreTextEffect");
            SingletonScript<UIManager>.Instance.Close("FixedSkipLevel");
        }
        public override void Show(params object[] messages)
        {
            // This is checked before base.Show activates the object, so OnFront runs only when a
            // page that is already visible is shown again.
            if (gameObject.activeSelf)
            {
                OnFront();
            }
            base.Show(messages);
        }
        /// <summary>
        /// Hook with an empty body; nothing in this class calls it.
        /// </summary>
        public virtual void OnBack()
        {

        }
        public virtual void OnFront()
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

/*
 * Base for dialogue forms at the popup depth, shown with a short scale-up animation.
 */
using UnityEngine;
using DG.Tweening;

namespace Song.Unity.UI
{
    public abstract class PopUpUIForm : BaseUIForm
    {
        protected PopUpUIForm() { }
        public Ease popEase = Ease.OutBounce;
        public bool popAnim = true;
        public override void Awake()
        {
            base.Awake();
            Type.formType = UIFormType.Dialogue;
            panel.depth = PopupDepth;
        }
        Sequence seqPop;
        public override void Show(params object[] messages)
        {
            base.Show(messages);
            // Killing the previous sequence keeps an unfinished pop from running against the new
            // one.
            if (seqPop != null)
            {
                seqPop.Kill();
            }
            // This form's popAnim and the static UIManager.popAnim must both be true; otherwise
            // the scale is left as it is and OnPopAnimFinished is not called. The pop grows from
            // half size to full over 0.15 seconds using popEase.
            if (popAnim && UIManager.popAnim)
            {
                transform.localScale = Vector3.one * 0.5f;
                seqPop = DOTween.Sequence();
                seqPop.Append(transform.DOScale(new Vector3(1, 1, 1), 0.15f).SetEase(popEase))
                    .AppendCallback(OnPopAnimFinished);
            }
        }
        protected virtual void OnPopAnimFinished()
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

/*
 * Extension methods for NGUI anchors, stretches, widgets, panels and sliders that set up tweens or
 * resize and reposition. The tween helpers add or reuse a tween component, set its range, reset it
 * and play it. AnchorTween and TweenStretchScale turn runOnlyOnce off while the tween runs, and
 * with Once style their finish handlers turn it back on and tear down the tween. The alpha helpers
 * can hide the object and restore full alpha when a Once tween ends. DoStretch drives a stretch
 * through DOTween instead of a component.
 */
using System;
using DG.Tweening;
using jalriNor.Unity.GameObjects;
using UnityEngine;
using Object = UnityEngine.Object;

namespace player.Util.ngui
{
    public static class NguiExtensions
    {
        //UIAnchor超出屏幕范围Tween，使用deActiveType参数控制结束后的处理
        public static TweenAnchor AnchorTween(this UIAnchor anchor, Vector2 from, Vector2 to, float duration = .8f, Action onFinished = null,
                                              DeActiveType deActiveType = DeActiveType.UnActive, bool ignoreTimeScale = true, UITweener.Style style = UITweener.Style.Once)
        {
            // With runOnlyOnce off, the anchor keeps re-applying relativeOffset while the tween
            // changes it; the finish handler sets it back to true.
            anchor.runOnlyOnce = false;
            anchor.relativeOffset = from;
            anchor.enabled = true;
            // The anchor is snapped to `from` before the tween's first frame, so the object does
            // not start at its old position.
            anchor.RePosition(from);
            var tween = anchor.gameObject.AddMissingComponent<TweenAnchor>();
            tween.useBezier = false;
            tween.from = from;
            tween.to = to;
            tween.ignoreTimeScale = ignoreTimeScale;
            tween.enabled = true;
            tween.tweenFactor = 0;
            tween.style = style;
            tween.duration = duration;
            // Only Once tweens get a finish handler, so looping and ping-pong tweens keep the
            // TweenAnchor component and leave runOnlyOnce off.
            if (style == UITweener.Style.Once)
            {
                tween.onFinished.AddWithClear(() =>
                {
                    if (onFinished != null)
                    {
                        onFinished();
                    }
                    // The caller's callback runs before the tween component is removed and before
                    // the deactivation step below.
                    anchor.gameObject.RemoveComponent<TweenAnchor>();
                    anchor.runOnlyOnce = true;
                    switch (deActiveType)
                    {
                        case DeActiveType.UnActive:
                            anchor.gameObject.SetActiveRecursively(false);
                            break;
                        // Fade runs a half-second alpha tween from 1 to 0, and because
                        // TweenAlpha's hideOnFinished defaults to true, the widget is then hidden
                        // and reset to alpha 1.
                        case DeActiveType.Fade:
                            var pw = anchor.gameObject.GetComponent<UIWidget>();
                            if (pw != null)
                            {
                                pw.TweenAlpha(1, 0, 0.5f, UITweener.Style.Once);
                            }
                            break;
                        case DeActiveType.None:
                            break;
                    }
                });
            }
            tween.ResetToBeginning();
            tween.Play();
            anchor.gameObject.UIShow();
            return tween;
        }

        public static TweenStretch TweenStretchScale(this UIStretch stretch,
            Vector2 from, Vector2 to, float duration = 1, UITweener.Style style = UITweener.Style.Once,
            bool ignoreTimeScale = true, Action onFinished = null, Action onUpdate = null)
        {
            // The stretch is resized to `from` right away and, as with anchors, kept recomputing
            // until a Once tween finishes.
            stretch.runOnlyOnce = false;
            stretch.enabled = true;
            stretch.Resize(from.x, from.y);
            var tween = stretch.gameObject.AddMissingComponent<TweenStretch>();
            tween.enabled = true;
            tween.duration = duration;
            tween.ignoreTimeScale = ignoreTimeScale;
            tween.style = style;
            tween.from = from;
            tween.to = to;
            tween.tweenFactor = 0;
            // onUpdate is assigned, not added, so each call replaces any earlier update handler,
            // null included.
            tween.onUpdate = onUpdate;
            if (style == UITweener.Style.Once)
            {
                tween.onFinished.AddWithClear(() =>
                {
                    if (onFinished != null)
                    {
                        onFinished();
                    }
                    // Unlike AnchorTween, this keeps the TweenStretch component and only disables
                    // it and clears its finish handlers.
                    stretch.runOnlyOnce = true;
                    tween.enabled = false;
                    tween.onFinished.Clear();
                });
            }
            tween.ResetToBeginning();
            tween.Play();
            return tween;
        }

        public static void AddScaleTween(this GameObject obj, float scaleFrom = 1, float scaleTo = 1.05f, float duration = .8f, UITweener.Style style = UITweener.Style.PingPong, bool ignoreTimeScale = true,
                            Action onFinished = null)
        {
            //UI重置-屏幕分辨率修改会失效，所以暂时取消
            var stretch = obj.GetComponent<UIStretch>();
            if (stretch != null)
            {
                stretch.runOnlyOnce = true;
            }
            var tween = obj.AddMissingComponent<TweenScale>();
            tween.style = style;
            // Scaling is uniform on all three axes; the defaults go from 1 to 1.05 and ping-pong,
            // so the tween repeats until stopped.
            tween.from = Vector3.one * scaleFrom;
            tween.to = Vector3.one * scaleTo;
            tween.enabled = true;
            tween.duration = duration;
            tween.ignoreTimeScale = ignoreTimeScale;
            tween.ResetToBeginning();
            // InBounce is set on every call, overriding any ease already on a reused TweenScale.
            tween.ease = UITweener.Ease.InBounce;
            if (onFinished != null && style == UITweener.Style.Once)
            {
                tween.onFinished.AddWithClear(() =>
                {
                    onFinished();
                    tween.onFinished.Clear();
                });
            }
            tween.Play();
        }

        public static void Resize(this UIStretch stretch, Vector2 size)
        {
            stretch.Resize(size.x, size.y);
        }

        public static void Resize(this UIStretch stretch, float x, float y)
        {
            stretch.relativeSize.x = x;
            stretch.relativeSize.y = y;
            stretch.Resize();
        }

        public static void ResizeRecursize(this UIStretch stretch)
        {
            stretch.Resize();
            // GetComponentsInChildren includes this object's own UIStretch and skips inactive
            // children, so the root is resized twice and inactive children are left alone.
            foreach (var item in stretch.GetComponentsInChildren<UIStretch>())
            {
                item.Resize();
            }
        }

        public static void RePosition(this UIAnchor anchor, float x, float y)
        {
            anchor.relativeOffset.x = x;
            anchor.relativeOffset.y = y;
            anchor.rePosition();
        }

        public static void RePosition(this UIAnchor anchor, Vector2 pos)
        {
            anchor.relativeOffset.x = pos.x;
            anchor.relativeOffset.y = pos.y;
            anchor.rePosition();
        }

        public static void TweenAlpha<T>(this T widget, float from, float to, float duration, UITweener.Style style = UITweener.Style.Once, bool hideOnFinished = true) where T : UIWidget
        {
            // The object is shown and its alpha set to `from` before the tween starts, so it does
            // not flash at its previous alpha.
            widget.gameObject.UIShow();
            widget.alpha = from;
            var tween = AddTweenAlpha(widget.gameObject, from, to, duration, style);
            if (hideOnFinished && style == UITweener.Style.Once)
            {
                tween.onFinished.AddWithClear(OnAlphaTweenFinished);
            }
            // The style is checked again when the tween finishes, so a tween switched from Once
            // afterwards is left in place. On the Once path the component is removed and alpha
            // reset to 1, so the next show starts opaque.
            void OnAlphaTweenFinished()
            {
                if (tween.style == UITweener.Style.Once)
                {
                    widget.gameObject.RemoveComponent<TweenAlpha>();
                    widget.alpha = 1;
                    widget.gameObject.UIHide();
                }
            }
        }

        public static TweenAlpha AddTweenAlpha(this GameObject obj, float from, float to, float duration, UITweener.Style style = UITweener.Style.Once)
        {
            var tween = obj.GetComponentOrNew<TweenAlpha>();
            tween.enabled = true;
            tween.from = from;
            tween.to = to;
            tween.duration = duration;
            tween.ResetToBeginning();
            tween.style = style;
            return tween;
        }

        public static void TweenPanelAlpha(this UIPanel panel, float from, float to, float duration, UITweener.Style style = UITweener.Style.Once, bool hideOnFinished = true)
        {
            // Unlike the widget version, this does not show the panel first.
            panel.alpha = from;
            var tween = AddTweenAlpha(panel.gameObject, from, to, duration, style);
            if (hideOnFinished && style == UITweener.Style.Once)
            {
                tween.onFinished.AddWithClear(() =>
                {
                    if (tween.style == UITweener.Style.Once)
                    {
                        panel.gameObject.RemoveComponent<TweenAlpha>();
                        panel.alpha = 1;
                        panel.gameObject.UIHide();
                    }
                });
            }
        }

        public static UIWidget SliderSetForeground(this UISlider slider, Transform fore)
        {
            // GetComponent yields null when `fore` has no UIWidget, and that null is stored and
            // returned.
            slider.foregroundWidget = fore.GetComponent<UIWidget>();
            return slider.foregroundWidget;
        }

        public static UIWidget SliderSetForeground(this UISlider slider, GameObject fore)
        {
            return slider.SliderSetForeground(fore.transform);
        }

        public static UIWidget SliderSetBackground(this UISlider slider, Transform back)
        {
            slider.backgroundWidget = back.GetComponent<UIWidget>();
            return slider.backgroundWidget;
        }

        public static UIWidget SliderSetBackground(this UISlider slider, GameObject back)
        {
            return slider.SliderSetBackground(back.transform);
        }

        public static Tweener DoStretch(this UIStretch stretch, float from, float to, float duration)
        {
            // Each DOTween step writes the same value to both relativeSize axes, and the Tweener
            // is returned so the caller can configure or kill it.
            return DOTween.To((x) =>
             {
                 stretch.Resize(x, x);
             }, from, to, duration);
        }

        /// <summary>
        /// Controls what AnchorTween does to the object when a Once tween ends: None leaves it as
        /// is, UnActive deactivates it and Fade fades its widget out.
        /// </summary>
        public enum DeActiveType
        {
            None = 0,
            UnActive = 1,
            Fade = 2,
        }
    }
}

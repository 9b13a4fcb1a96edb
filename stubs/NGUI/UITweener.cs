// Stand-in for NGUI's UITweener and the tweens the code uses: TweenAlpha, TweenScale, and the
// studio's own TweenAnchor (UIAnchor.relativeOffset) and TweenStretch (UIStretch.relativeSize).
// The tweens run on the frame loop in Update. The studio's UITweener picks its curve with
// `ease` (enum Ease) instead of stock NGUI's `method`.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public enum Ease
    {
        Linear,
        InBounce,
    }

    public Style style = Style.Once;
    public Ease ease = Ease.Linear;
    public float duration = 1f;
    public bool ignoreTimeScale = true;

    /// <summary>Run when a Once tween reaches its end.</summary>
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    float mDirection = 1f;

    /// <summary>How far the tween is, 0 at from and 1 at to.</summary>
    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp01(value); }
    }

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;

        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
            else if (mFactor < 0f) mFactor += Mathf.Ceil(-mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 2f - mFactor;
                mDirection = -mDirection;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mDirection = -mDirection;
            }
        }

        if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    void Sample(float factor, bool isFinished)
    {
        float val = factor;
        if (ease == Ease.InBounce)
        {
            val = 1f - OutBounce(1f - factor);
        }
        OnUpdate(val, isFinished);
    }

    static float OutBounce(float t)
    {
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    /// <summary>Plays from where the factor is, forward toward to or back toward from.</summary>
    public void Play(bool forward = true)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Puts the tween back at the start of its current direction and applies that value.</summary>
    public void ResetToBeginning()
    {
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    /// <summary>Applies the eased factor to the tweened value.</summary>
    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null) rect.alpha = from + (to - from) * factor;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from + (to - from) * factor;
    }
}

public class TweenAnchor : UITweener
{
    public Vector2 from;
    public Vector2 to;
    public bool useBezier;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIAnchor anchor = GetComponent<UIAnchor>();
        if (anchor == null) return;
        anchor.relativeOffset = from + (to - from) * factor;
        anchor.rePosition();
    }
}

public class TweenStretch : UITweener
{
    public Vector2 from = Vector2.one;
    public Vector2 to = Vector2.one;

    /// <summary>Called after each step has resized the stretch.</summary>
    public Action onUpdate;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIStretch stretch = GetComponent<UIStretch>();
        if (stretch == null) return;
        stretch.relativeSize = from + (to - from) * factor;
        stretch.Resize();
        if (onUpdate != null) onUpdate();
    }
}

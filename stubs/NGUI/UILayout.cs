// Stand-in for NGUI's layout and scrolling components: UIRoot, UICamera, UIAnchor, UIStretch,
// UISlider, UIScrollView, UITable, SpringPanel, UICenterOnChild, UICenterOnClick and
// UIDragScrollView. Nothing is measured or drawn headless; each keeps the values set on it.
// UIAnchor.rePosition(), UIStretch.Resize(), UIScrollView.Reset() and
// UIScrollView.ResetPanelOffset2TransPos() are the studio's own members.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling
    {
        FixedSizeOnMobiles,
    }

    public Scaling scalingStyle;
    public int manualHeight;
    public int minimumHeight;
    public int maximumHeight;
}

public class UICamera : MonoBehaviour
{
}

public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
    public bool runOnlyOnce = true;
    public Vector2 relativeOffset = Vector2.zero;

    /// <summary>Places the object at relativeOffset; with no screen to measure, the offset is only kept.</summary>
    public void rePosition()
    {
    }
}

public class UIStretch : MonoBehaviour
{
    public Camera uiCamera;
    public GameObject container;
    public bool runOnlyOnce = true;
    public Vector2 relativeSize = Vector2.one;

    /// <summary>Sizes the object to relativeSize of its container; with nothing to measure, the size is only kept.</summary>
    public void Resize()
    {
    }
}

public class UISlider : MonoBehaviour
{
    public UIWidget foregroundWidget;
    public UIWidget backgroundWidget;

    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

public class UIScrollView : MonoBehaviour
{
    Vector3 mStartPos;
    UIPanel mPanel;

    /// <summary>The panel the view clips with (added when the object has none, as NGUI requires one).</summary>
    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>();
            return mPanel;
        }
    }

    void Awake()
    {
        mStartPos = transform.localPosition;
    }

    /// <summary>Scrolls back to the start: the first position and no clip offset.</summary>
    public void Reset()
    {
        transform.localPosition = mStartPos;
        panel.clipOffset = Vector2.zero;
    }

    /// <summary>Sets the panel's clip offset against the current position, so the content stays in view.</summary>
    public void ResetPanelOffset2TransPos()
    {
        Vector3 moved = transform.localPosition - mStartPos;
        panel.clipOffset = new Vector2(-moved.x, -moved.y);
    }
}

public class UITable : MonoBehaviour
{
    /// <summary>Lays out the children; their sizes are not known headless, so they stay where they are.</summary>
    public void Reposition()
    {
    }
}

public class SpringPanel : MonoBehaviour
{
}

public class UICenterOnChild : MonoBehaviour
{
}

public class UICenterOnClick : MonoBehaviour
{
}

public class UIDragScrollView : MonoBehaviour
{
}

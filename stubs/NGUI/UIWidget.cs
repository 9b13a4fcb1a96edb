// Stand-in for NGUI's widgets: UIRect (base of widgets and panels), UIWidget, UILabel, UISprite,
// UITexture, UIAtlas and UIPanel. Nothing is drawn; each keeps the values set on it.
// UIWidget.ResizeCollider(bool) is the studio's form (stock takes no argument).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public bool autoResizeBoxCollider;

    public override float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    /// <summary>Gives the object's BoxCollider the widget's size.</summary>
    public void ResizeCollider(bool considerInactive)
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null)
        {
            box.size = new Vector3(width, height, box.size.z);
        }
    }

    public void Invalidate(bool includeChildren)
    {
    }

    public void SetDirty()
    {
    }
}

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Outline,
    }

    public string text = "";
    public Effect effectStyle = Effect.None;
}

public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour
{
}

public class UIPanel : UIRect
{
    public int depth;
    public Vector2 clipOffset;

    float mAlpha = 1f;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public void Invalidate(bool includeChildren)
    {
    }
}

using UnityEngine;

/// <summary>
/// Button component: forwards NGUI's click, drag, press and hover on this object to its listeners.
/// onClick also hands over obj, the data the button carries.
/// </summary>
public class NGUIClick : MonoBehaviour
{
    public delegate void ClickDelegate(GameObject go, object obj);

    public object obj;
    public bool buttonSound = true;

    public ClickDelegate onClick;
    public UIEventListener.VoidDelegate onOriginClick;
    public UIEventListener.VectorDelegate onDrag;
    public UIEventListener.BoolDelegate onPress;
    public UIEventListener.BoolDelegate onHover;

    void OnClick()
    {
        if (onOriginClick != null) onOriginClick(gameObject);
        if (onClick != null) onClick(gameObject, obj);
    }

    void OnDrag(Vector2 delta)
    {
        if (onDrag != null) onDrag(gameObject, delta);
    }

    void OnPress(bool pressed)
    {
        if (onPress != null) onPress(gameObject, pressed);
    }

    void OnHover(bool isOver)
    {
        if (onHover != null) onHover(gameObject, isOver);
    }
}

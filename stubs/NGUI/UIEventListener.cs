// Stand-in for NGUI's UIEventListener: per-object delegates called when the object receives
// NGUI's OnClick / OnPress(bool) / OnDrag(Vector2) / OnHover(bool) messages (GameObject.SendMessage).
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public BoolDelegate onHover;
    public VectorDelegate onDrag;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed);
    }

    void OnHover(bool isOver)
    {
        if (onHover != null) onHover(gameObject, isOver);
    }

    void OnDrag(Vector2 delta)
    {
        if (onDrag != null) onDrag(gameObject, delta);
    }

    /// <summary>The object's listener, added when it has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

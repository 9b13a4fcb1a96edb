// Stand-in for NGUI's UIEventListener: per-object delegates called when the object receives
// NGUI's OnClick message (GameObject.SendMessage).
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    /// <summary>The object's listener, added when it has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

// Stand-in for NGUI's NGUITools and RealTime helpers, with the members the code calls.
using UnityEngine;

public static class NGUITools
{
    /// <summary>The object's component of type T, added when it has none.</summary>
    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        return comp;
    }

    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }

    /// <summary>Puts the object and all its children on the layer.</summary>
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            SetLayer(t.GetChild(i).gameObject, layer);
        }
    }
}

public static class RealTime
{
    /// <summary>Seconds since start, not affected by Time.timeScale.</summary>
    public static float time
    {
        get { return Time.unscaledTime; }
    }
}

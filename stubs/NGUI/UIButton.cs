// Stand-in for NGUI's UIButton and UIButtonScale: UIButton runs its onClick list when the object
// receives NGUI's OnClick message; UIButtonScale keeps its target and the scale set on it.
// PressedScale is the studio's name for the pressed scale.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public Color hover = Color.white;
    public Color pressed = Color.white;
    public Color disabledColor = Color.gray;
    public Color defaultColor = Color.white;

    void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}

public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 PressedScale = Vector3.one;
}

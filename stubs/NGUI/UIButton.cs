// Stand-in for NGUI's UIButton and UIButtonScale: UIButton runs its onClick list when the object
// receives NGUI's OnClick message; UIButtonScale scales its target while pressed (OnPress).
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

    Vector3 mScale;
    bool mPressed;

    void OnPress(bool isPressed)
    {
        if (!enabled || tweenTarget == null || isPressed == mPressed) return;
        mPressed = isPressed;
        if (isPressed)
        {
            mScale = tweenTarget.localScale;
            tweenTarget.localScale = new Vector3(mScale.x * PressedScale.x, mScale.y * PressedScale.y, mScale.z * PressedScale.z);
        }
        else
        {
            tweenTarget.localScale = mScale;
        }
    }
}

/*
 * Plays the button sound for UI actions by hooking UIActionHandler's events from Start until
 * destruction. It sounds only when the clicked control asks for it, clicks aren't frozen and
 * PageSkin isn't tweening.
 */
using UnityEngine;
using Song.Unity;
using jalriNor.UI;

public class UISoundHandler : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        SingletonScript<UIActionHandler>.Instance.onHandleAction += OnHandleAction;
        SingletonScript<UIActionHandler>.Instance.onPressed += OnPressed;
    }

    private void OnDestroy()
    {
        // Unity's bool conversion is false for a destroyed object, so unsubscribing is skipped if
        // the handler went first.
        if (SingletonScript<UIActionHandler>.Instance)
            SingletonScript<UIActionHandler>.Instance.onHandleAction -= OnHandleAction;

        if (SingletonScript<UIActionHandler>.Instance)
            SingletonScript<UIActionHandler>.Instance.onPressed -= OnPressed;
    }

    bool OnHandleAction(NGUIClick nguiClick, UIAction uiAction, string actionValue, UIEvent uiEvent)
    {
        if (nguiClick.buttonSound && !Game.GlobalData.Instance.frozeClick && !PageSkin.isTween)
        {
            SingletonScript<SoundManager>.Instance.PlaySound(SoundURL.FX_BUTTON, true);
        }

        return false;
    }

    void OnPressed(NGUIClick nguiClick, GameObject go, bool pressed)
    {
    }
}

using Song.Unity;
using UnityEngine;

namespace jalriNor.UI
{
    /// <summary>
    /// The action a button asks for.
    /// </summary>
    public enum UIAction
    {
    }

    /// <summary>
    /// The input event that raised an action.
    /// </summary>
    public enum UIEvent
    {
    }

    /// <summary>
    /// Hub for button actions and presses; listeners such as UISoundHandler subscribe here. It lives
    /// on the scene object "_UIActionHandler" and is never created on demand.
    /// </summary>
    public class UIActionHandler : SingletonScript<UIActionHandler>
    {
        /// <summary>
        /// Returns true when the listener handled the action.
        /// </summary>
        public delegate bool HandleActionDelegate(NGUIClick nguiClick, UIAction uiAction, string actionValue, UIEvent uiEvent);
        public delegate void PressedDelegate(NGUIClick nguiClick, GameObject go, bool pressed);

        public event HandleActionDelegate onHandleAction;
        public event PressedDelegate onPressed;
    }
}

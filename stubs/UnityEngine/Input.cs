// Stand-in for UnityEngine.Input and KeyCode (Unity engine): no device; a key pressed through
// UnityPlayer.PressKey reads as down and up during the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        K = 107
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; } = true;

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return pressed.Contains(key);
        }
    }
}

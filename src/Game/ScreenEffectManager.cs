/*
 * Switches the main camera's GrayScale effect fully on (amount 1) or off (amount 0), fetching the
 * component from Camera.main on each access.
 */
using DorraTo.ScreenEffect;

using UnityEngine;
namespace Game
{
    public class ScreenEffectManager
    {
        private static GrayScale grayScale { get { return Camera.main.GetComponent<GrayScale>(); } }

        public static void Gray()
        {
            grayScale.grayScaleAmount = 1f;
        }

        public static void Normal()
        {
            grayScale.grayScaleAmount = 0f;
        }
    }
}

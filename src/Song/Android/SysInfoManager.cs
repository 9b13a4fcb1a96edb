/*
 * Classifies the device as Low, Mid or High from its screen size on first read and caches the
 * result.
 */
using UnityEngine;

namespace Song.Android
{
    public class SysInfoManager
    {
        public enum SysLevel { Low, Mid, High };

        static bool sInited;

        static SysLevel sSysLevel = SysLevel.High;
		public static SysLevel GetSysLevel
        {
            get
            {
                // Because the result is cached, later changes to the screen size or orientation
                // are not picked up.
                if (!sInited)
                {
                    Init();
                    sInited = true;
                }

                return sSysLevel;
            }
        }

        /// <summary>
        /// Either dimension can lower the level. For example 720x1280 is Mid because its height of
        /// 1280 is at most 1280, 480x1920 is Low because its width of 480 is at most 480, and
        /// 1080x1920 stays High.
        /// </summary>
        static void Init()
        {
            sSysLevel = SysLevel.High;
            if (Screen.height <= 854 || Screen.width <= 480)
            {
                sSysLevel = SysLevel.Low;
            }
            else if (Screen.height <= 1280 || Screen.width <= 800)
            {
                sSysLevel = SysLevel.Mid;
            }
        }
    }
}

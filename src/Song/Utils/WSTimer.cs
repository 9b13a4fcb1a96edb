/*
 * Static helpers built on the login time the server returned: a check that it was received,
 * same-local-day comparisons with the last login and last task-popup times held in GameContext,
 * and formatting of second counts as clock strings.
 */
using System;
using brinenor.util.time;

namespace Song.Utils
{
    /// <summary>
    /// 计时
    /// </summary>
    public class WSTimer
    {
        public static long loginPlatTime;   //服务器登录平台返回的时间
        /// <summary>
        /// 服务器时间和本地时间是否同步成功
        /// </summary>
        public static bool IsGetServerTime()
        {
            // Zero, the default for the static field, means no server time has been stored yet.
            return WSTimer.loginPlatTime > 0;
        }

        /// <summary>
        /// 是否是每天第一次登录
        /// </summary>
        public static bool IsFirstLoginToday()
        {
            return !TimeHelper.IsTheSameLocalDay(loginPlatTime, GameContext.Instance.last_login_time);
        }

        /// <summary>
        /// 今天是否已经弹出过每日任务面板
        /// </summary>
        public static bool IsDailyTaskPoppedToday() {
            return TimeHelper.IsTheSameLocalDay(loginPlatTime, GameContext.Instance.last_task_pop_time);
        }

        /// <summary>
        /// 格式化一个“分:秒”字符串 num：有几个时间段需要输出。格式：时：分：秒
        /// TickFormat(70, 2) =》 01:10  
        /// TickFormat(190, 2) =》 03:10  
        /// TickFormat(190, 3) =》 00:03:10
        /// </summary>
        public static string TickFormat(long seconds, int num)
        {
            // The seconds are cast to int before building the TimeSpan.
            var ts = new TimeSpan(0, 0, (int)seconds);

            // With num 3, whole days are folded into the hours, so 90000 seconds (1 day 1 hour)
            // gives "25:00:00". Any other num drops hours altogether, so 3700 seconds gives
            // "01:40".
            if (num == 3)  //格式：时：分：秒
                return (24 * ts.Days + ts.Hours).ToString().PadLeft(2, '0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
            else if (num == 2) //格式： 分：秒
                return ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
            else //格式： 分：秒
                return ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
        }
    }
}

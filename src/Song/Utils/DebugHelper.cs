/*
 * Runs an action, optionally timing it with a Stopwatch and logging the elapsed time in seconds
 * through Debuger.Log; when showTime is false the action simply runs untimed.
 */
using System;
using System.Diagnostics;
using Song.Debug;
using UnityEngine;

namespace Song.Utils
{
    class DebugHelper
    {
        public static bool showTime = true;
        /// <summary>
        /// 记录函数运行时间
        /// </summary>
        /// <param name="del"></param>
        static public void AddWatch(System.Action del)
        {
            AddWatch("time: {0}s", del);
        }

        /// <summary>
        /// 记录函数运行时间
        /// </summary>
        /// <param name="outputStr">格式化输出</param>
        /// <param name="del"></param>
        static public void AddWatch(string outputStr, System.Action del)
        {
            if (showTime) {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                if (del != null)
                    del();
                sw.Stop();
                var ts = sw.Elapsed;
                double wasteTime = ts.TotalMilliseconds;
                // Milliseconds are turned into seconds with seven decimals and fill outputStr's
                // {0}; for example 12.5 ms is logged as "0.0125000".
                var strTime = (wasteTime / 1000).ToString("F7");
                Debuger.Log(string.Format(outputStr, strTime));
            } else {
                if (del != null) {
                    del();
                }
            }
        }
    }
}

/*
 * Static helpers that convert between seconds since 1970-01-01 and DateTime values, compare
 * calendar days, count day gaps and format second counts as hh:mm:ss. Epoch conversions add or
 * subtract whole seconds from a 1970 DateTime, and conversions to seconds truncate any fractional
 * second.
 */
using System;
using UnityEngine;

namespace brinenor.util.time
{
    public class TimeHelper
    { 
        private static int timeSecondsElapsedTodayStamp = -1; //时间戳(今天经过的秒数)
        private static int realTimeStart;
        public static int TimeElapsedSecondsUtcToday
        {
            get
            {                
                if(-1 == timeSecondsElapsedTodayStamp)
                {
                    realTimeStart = (int)UnityEngine.Time.realtimeSinceStartup;
                }
    
                return (int)(timeSecondsElapsedTodayStamp + (UnityEngine.Time.realtimeSinceStartup - realTimeStart));
            }
        }
    
        //服务器-UTC时间戳(秒)
        public static DateTime JavaUtcSecondToLocalDateTime(long second)
        {
            // The epoch value has unspecified kind; ToLocalTime treats an unspecified DateTime as
            // UTC, so the result is that UTC instant in the local time zone.
            DateTime d = new DateTime(1970, 1, 1);
            DateTime dt = new DateTime(d.Ticks);
            DateTime dt2 = dt.AddSeconds(second);    
            return dt2.ToLocalTime();
        }

        public static DateTime JavaUtcSecondToUtcDateTime(long second)
        {
            DateTime d = new DateTime(1970, 1, 1);
            DateTime dt = new DateTime(d.Ticks);
            DateTime dt2 = dt.AddSeconds(second);
            return dt2;
        }
    
        public static long Ticks2Second(long ticks)
        {
            // Integer division truncates, e.g. 15,000,000 ticks gives 1 second.
            return ticks / TimeSpan.TicksPerSecond; 
        }
    
        //服务器-Utc时间戳(秒)
        public static long DateTimeNow2JavaUtcSecond()
        {
            DateTime d = new DateTime(1970, 1, 1);
            DateTime dt = new DateTime(d.Ticks);
            // Subtracting the epoch's whole seconds from UtcNow leaves a DateTime whose tick
            // count, in seconds, is the time since 1970 UTC.
            DateTime dt3 = DateTime.UtcNow.AddSeconds(-Ticks2Second(dt.Ticks));
            return Ticks2Second(dt3.Ticks);
        }
    
        //从今天开始经历的秒数
        public static int TimeSecondsElapsedToday(long utc)
        {
            DateTime d = JavaUtcSecondToUtcDateTime(utc);
            // Seconds into the UTC day; e.g. 90061 is 1970-01-02 01:01:01, which gives 3661.
            return d.Hour * 60 * 60 + d.Minute * 60 + d.Second;
        }
    
        //获取Utc时间戳
        public static long DateTime2JavaUtcSecond(DateTime t)
        {
            DateTime d0 = new DateTime(1970, 1, 1);
            DateTime d = new DateTime(d0.Ticks);
            // t's kind is not converted, so a local time is counted by its wall-clock value as if
            // it were UTC.
            DateTime dt = t.AddSeconds(-Ticks2Second(d.Ticks));
            return Ticks2Second(dt.Ticks);
        }

        public static bool IsTheSameDay(DateTime a, DateTime b)
        {
            // Only the calendar date is compared; the time of day and the kind are ignored.
            return a.Year == b.Year && a.DayOfYear == b.DayOfYear;
        }

        //是否是相同的天(本地时间)
        public static bool IsTheSameLocalDay(long utcSec0, long utcSec1)
        {
            DateTime time0 = JavaUtcSecondToLocalDateTime(utcSec0);
            DateTime time1 = JavaUtcSecondToLocalDateTime(utcSec1);
            return IsTheSameDay(time0, time1);
        }

        public static bool IsTheSameUtcDay(long utcSec0, long utcSec1)
        {
            DateTime time0 = JavaUtcSecondToUtcDateTime(utcSec0);
            DateTime time1 = JavaUtcSecondToUtcDateTime(utcSec1);
            return IsTheSameDay(time0, time1);
        }

        //返回相隔的天数
        public static int GapDay(long utcSec0, long utcSec1)
        {
            // The smaller value is put first so the loop below always steps forward.
            if (utcSec0 > utcSec1)
            {
                var t = utcSec0;
                utcSec0 = utcSec1;
                utcSec1 = t;
            }
            
            DateTime time0 = JavaUtcSecondToLocalDateTime(utcSec0);
            DateTime time1 = JavaUtcSecondToLocalDateTime(utcSec1);

            int len = 0;
            // Counts local calendar boundaries crossed, not 24-hour periods; e.g. 23:00 and 01:00
            // the next day give 1. The loop runs once per day of the gap.
            while (time0.DayOfYear != time1.DayOfYear || time0.Year != time1.Year)
            {
                time0 = time0.AddDays(1);
                len++;
            }

            return len;
        }
        
        public static string FormatTime000000(int sec)
        {
            // Hours are not wrapped at 24, so 90061 gives "25:01:01", and D2 pads to at least two
            // digits.
            return string.Format("{0:D2}:{1:D2}:{2:D2}", sec / 60 / 60, (sec / 60) % 60, sec % 60);
        }
    }
}

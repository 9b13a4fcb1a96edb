/*
 * Holds build-time constants and runtime flags, and adds checks for unlocking skins and claiming
 * daily tasks. IsSkinUnlock(object) picks a typed extension by the row's runtime type, and each
 * extension returns true when unlockAllSkin is set or the row's own unlock field is true.
 * KeyABTest and IsTestA read a stored integer from PlayerPrefs under a key built from the platform
 * version name.
 */
using System;
using jalriNor.Excel;
using UnityEngine;
using Song;
using Song.Unity;
using Platform;

public static class Release {
    public const bool enablePlatform = true;
    public const bool enableFlurry = true;

    public const bool openTask = false;

    public static bool unitTest = false;

    public static bool raceMode = false;
    public static bool openUIDebug = false;
    public static bool unlockAllSkin = false;
    public static bool unlockAllLevel = false;
    public static bool loadRoadBuilding = true;

    public static bool IsSkinUnlock(object config) {
        // A null config, or a config of any type other than these two classes, gives false.
        if (config == null) return false;
        if (config is jalriNor.Excel.CarConfig) {
            return ((jalriNor.Excel.CarConfig)config).IsSkinUnlock();
        }
        if (config is jalriNor.Excel.RoadTailConfig) {
            return ((jalriNor.Excel.RoadTailConfig)config).IsSkinUnlock();
        }
        return false;
    }

    public static bool IsSkinUnlock(this jalriNor.Excel.CarConfig config) {
        return Release.unlockAllSkin || config.unlock;
    }

    public static bool IsSkinUnlock(this jalriNor.Excel.RoadTailConfig config) {
        return Release.unlockAllSkin || config.unlock;
    }

    public static bool IsTaskClaimable(this jalriNor.Excel.DailyTask task) {
        // An unclaimed "Above" task is claimable once every other task of the same Day is claimed,
        // or when it is alone; its own progress is not checked.
        if (task.Task.Equals("Above")) {
            // Loads the whole DailyTask table on every call to look for other tasks of the same
            // Day.
            var dailyTaskList = SingletonScript<GameModel>.Instance.model.SelectAll<DailyTask>();
            for (int i = 0; i < dailyTaskList.Count; i++) {
                var dailyTask = dailyTaskList[i];
                if (dailyTask.Day == task.Day && !dailyTask.id.Equals(task.id)) {
	                if (!dailyTask.IsClaim) {
		                return false;
					}
                }
            }
            return !task.IsClaim;
        }
        // Any task other than "Above" needs to be unclaimed and have progress at or past its
        // target. For example, NowValue 5 with Target 5 is claimable, and NowValue 4 is not.
        return !task.IsClaim && task.NowValue >= task.Target;
    }

    /// <summary>
    /// AB测试的key
    /// </summary>
    /// <returns></returns>
    public static string KeyABTest() {
        // The key includes the version name, so each version reads its own stored value.
        return DoodlePlatform.getVersionName() + "abTest";
    }

    /// <summary>
    /// 是不是测试组的，0是对照组，1是测试组，其他数字不能出现
    /// </summary>
    /// <returns></returns>
    public static bool IsTestA() {
        // Only a stored 0 gives true, and a stored 1 gives false. A missing key also reads as
        // GetInt's default of 0, so it gives true as well.
        return PlayerPrefs.GetInt(KeyABTest()) == 0;
    }
}

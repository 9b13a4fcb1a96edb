/*
 * Process-wide helper, created lazily on first Instance access, that changes gold and lives in
 * GameContext and records daily logins and level completion. UpdateDailyBonus sets
 * daily_first_complete, which GameManager consumes on the next win or fail. HasDailyBonus compares
 * the claimed count with the count of login days.
 */
using Control;
using Game;
using Song.Debug;
using Song.Unity;
using Song.Unity.UI;
using Song.Utils;
using UI.UIForms;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;

// 全局数据管理
public class DataManager
{
    // usigleton
    private static DataManager sDataManager;
    public static DataManager Instance
    {
        get
        {
            if (sDataManager == null)
            {
                sDataManager = new DataManager();
            }

            return sDataManager;
        }
    }
    // end

    public bool AddGold(int count, Transform fromTrans = null, bool flyCoin = true)
    {
        // Zero is a no-op that reports success.
        if (count == 0)
        {
            return true;
        }

        // Rejects any change that would take gold below zero and leaves it unchanged. With 10
        // gold, -15 returns false, while -10 leaves 0 and returns true. The sound and flying coins
        // play only for gains.
        if (Singleton<GameContext>.Instance.gold_count + count >= 0)
        {
            if (count < 0)
            {
            }
            else
            {
                SoundManager.Instance.PlaySound(SoundURL.FX_COIN, true);
            }
            Singleton<GameContext>.Instance.gold_count += count;

            if (count > 0)
            {
                if (flyCoin)
                {
                    UIManager.Instance.GetPage<FixedCoin>().FlyCoins(fromTrans);
                }
            }

            return true;
        }

        return false;
    }

    public bool AddLife(int count)
    {
        if (count == 0)
        {
            return true;
        }

        // Same floor rule as gold: with 2 lives, -3 logs a message and returns false.
        if (Singleton<GameContext>.Instance.life_count + count >= 0)
        {
            Singleton<GameContext>.Instance.life_count += count;

            return true;
        }
        Debuger.Log("life count is not enough");
        return false;
    }

    public void Adfree()
    {
        Singleton<GameContext>.Instance.adfree = true;

        DoodlePlatform.SetBanner(false);
    }

    public void UpdateDailyBonus()
    {
        // Does nothing until server time is available.
        if (!WSTimer.IsGetServerTime())
        {
            return;
        }

        long curTime = WSTimer.loginPlatTime;

        bool firstLoginToday = false;

        if (WSTimer.IsFirstLoginToday())
        {
            firstLoginToday = true;
            GlobalData.Instance.isFirstLoginToday = true;
            Singleton<GameContext>.Instance.last_login_time = curTime;
            ++Singleton<GameContext>.Instance.daily_count;
            ++Singleton<GameContext>.Instance.daily_task_count;

		    // daily_count reaches 2 on the second counted login day, and first-day progress is
		    // logged then.
		    if (Singleton<GameContext>.Instance.daily_count == 2)
		    {
			    Singleton<FlurryLogger>.Instance.FirstDay_Endless_pass(Singleton<GameContext>.Instance.endless_best_circle.ToString());
                    Singleton<FlurryLogger>.Instance.FirstDay_Classic_pass(SingletonScript<GameModel>.Instance.GetCurClassicCount().ToString());
		    }

            // Consumed by the next win or fail in GameManager, which then adds one to
            // login_finish_count.
            Singleton<GameContext>.Instance.daily_first_complete = true;

            UpdateDailyTask();
        }

    }

    private void UpdateDailyTask()
    {
        SingletonScript<GameModel>.Instance.UpdateDailyTask();
    }

    public bool HasDailyBonus()
    {
        if (!WSTimer.IsGetServerTime())
        {
            return false;
        }

        // Claims are capped at 6 and may not exceed login days. With daily_count 3, 2 claims give
        // true, and 6 claims give false.
        return DoodlePlatform.IsNetworkAvailable() &&
            Singleton<GameContext>.Instance.claimed_count < Singleton<GameContext>.Instance.daily_count && Singleton<GameContext>.Instance.claimed_count < 6;
    }

    public void CompleteLevel(object levelConfig)
    {
        // Only classic levels are handled; any other object is ignored.
        if (levelConfig is ClassicLevel)
        {
            ClassicLevel config = levelConfig as ClassicLevel;
            // The first-pass event fires only when the level was not already complete. The flag
            // and the classic completion count are then saved.
            if (!config.complete)
            {
                Singleton<FlurryLogger>.Instance.Classic_first_pass(config.name);
            }
            config.complete = true;

            SingletonScript<GameModel>.Instance.model.Update<ClassicLevel>(config);
            Singleton<GameContext>.Instance.classic_complete_count = SingletonScript<GameModel>.Instance.GetCurClassicCount();
        }

    }

}

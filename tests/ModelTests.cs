/*
 * Starts the host, then calls DataManager, GameModel and RewardManager through their singletons,
 * checking the GameContext counters they change. Gold and lives are tested at the exact boundary
 * of zero, the car unlock at one below and at its threshold, and the daily tasks by day and claim
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using jalriNor.Cs;
using jalriNor.Excel;
using Song.Unity;
using Xunit;

/// <summary>The rules the jobs rest on: the player's gold and lives, rewards, and the daily tasks.</summary>
public class ModelTests
{
    [Fact]
    public void GoldAndLivesNeverGoBelowZeroTest()
    {
        TestHost.Start();
        var context = Singleton<GameContext>.Instance;
        int gold = context.gold_count;
        // With 50 gold, AddGold(-51) returns false and changes nothing, while AddGold(-50)
        // succeeds and leaves exactly 0.
        Assert.False(DataManager.Instance.AddGold(-gold - 1));
        Assert.Equal(gold, context.gold_count);
        Assert.True(DataManager.Instance.AddGold(-gold));
        Assert.Equal(0, context.gold_count);
        int lives = context.life_count;
        Assert.False(DataManager.Instance.AddLife(-lives - 1));
        Assert.Equal(lives, context.life_count);
    }

    [Fact]
    public void CounterReachingItsThresholdUnlocksAndQueuesTheSkinTest()
    {
        TestHost.Start();
        var rewards = SingletonScript<RewardManager>.Instance;
        var model = SingletonScript<GameModel>.Instance;
        // Takes the first car unlocked by the classic completion counter. One below its
        // unlockCount keeps it locked.
        var car = model.model.SelectAll<CarConfig>().First(c => c.type == "classic_complete_count");
        Singleton<GameContext>.Instance.classic_complete_count = car.unlockCount - 1;
        Assert.False(model.GetCar(car.id).unlock);
        // Reaching exactly the threshold unlocks the car and queues it as the next reward.
        Singleton<GameContext>.Instance.classic_complete_count = car.unlockCount;
        Assert.True(model.GetCar(car.id).unlock);
        Assert.Equal(car.id, ((CarConfig)rewards.PeekNextReward()).id);
    }

    [Fact]
    public void RewardLeftPendingIsShownOnTheNextLaunchTest()
    {
        TestHost.Start();
        // Claims the first daily bonus, the 50 that the expected total below includes.
        TestHost.Do("click PageMain_B/btn_daily", "click DailyAward_tanchuang_anniu", "wait 2");
        // Three finished games earn a gold reward; the game ends before it is shown.
        var gold = SingletonScript<GameModel>.Instance.model.SelectAll<GoldConfig>().First(g => g.type == "level_finish_count");
        Singleton<GameContext>.Instance.level_finish_count = gold.unlockCount;
        TestHost.Restart();
        TestHost.Do("wait 2");
        // Expected gold is the bonus plus the gold row's reward, paid after the restart.
        Assert.Equal(50 + gold.RewardCount, Singleton<GameContext>.Instance.gold_count);
    }

    [Fact]
    public void DailyTasksOpenByDayAndAboveWaitsForTheOthersTest()
    {
        TestHost.Start();
        var model = SingletonScript<GameModel>.Instance;
        // Sets the count to 1 before UpdateDailyTask, which leaves only Day 0 tasks available.
        Singleton<GameContext>.Instance.daily_task_count = 1;
        model.UpdateDailyTask();
        var tasks = model.model.SelectAll<DailyTask>();
        Assert.All(tasks, t => Assert.Equal(t.Day == 0, t.IsAvailable));
        var above = tasks.First(t => t.Day == 0 && t.Task == "Above");
        // While the other tasks are still unclaimed, the Above task is not returned.
        Assert.NotEqual(above.id, model.GetDailyTaskClaimableDay(new HashSet<string>(tasks.Where(t => t.Task != "Above").Select(t => t.id)))?.id);
        foreach (var task in tasks.Where(t => t.Day == 0 && t.Task != "Above"))
        {
            task.IsClaim = true;
            model.model.Update(task);
        }
        // Once every other Day 0 task is claimed and saved, Above becomes the claimable one.
        Assert.Equal(above.id, model.GetDailyTaskClaimableDay().id);
        Assert.Equal(model.GetDailyTask(above.Sort).id, above.id);
        // Once claimed, it is not claimable again.
        above.IsClaim = true;
        // The flag is checked on the object alone, with no Update call.
        Assert.False(Release.IsTaskClaimable(above));
    }
}

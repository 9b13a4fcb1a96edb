/*
 * Points the persistent data path at a new temp folder for every test, so each GameModel.Model
 * creates or reopens SpeedCar.db there. Tests change rows, then build a second Model on the same
 * file to see which columns are kept and which are refreshed from config. GameContext values are
 * checked across UnityPlayer.Reset, which reloads them from PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using jalriNor.Excel;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Xunit;

/// <summary>
/// The SQLite tables through GameModel.Model and the player's key-values through GameContext,
/// each test in a fresh persistentDataPath.
/// </summary>
public class DataTests : IDisposable
{
    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens, and xUnit builds a new instance per
    /// test, so no two tests share a folder.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "data-test-" + Guid.NewGuid().ToString("N"));

    public DataTests()
    {
        Directory.CreateDirectory(folder);
        // The variable is set before Reset, which is the step that rebuilds player state for the
        // new folder.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
        UnityPlayer.Reset();
    }

    public void Dispose()
    {
        // Pooled connections keep the database file open. Clearing them lets the recursive delete
        // remove it.
        SqliteConnection.ClearAllPools();
        Directory.Delete(folder, true);
    }

    [Fact]
    public void FirstOpenCreatesTheTablesWithTheConfigRows()
    {
        var model = new GameModel.Model();

        Assert.True(File.Exists(Path.Combine(folder, "SpeedCar.db")));
        var cars = model.SelectAll<CarConfig>();
        Assert.Equal("car1", cars[0].id);
        Assert.True(cars[0].unlock);
        Assert.False(cars[1].unlock);
        Assert.Equal(6, model.SelectAll<DailyBonus>().Count);
        // There are 21 tasks, with Sort running 0 to 20 in row order.
        Assert.Equal(Enumerable.Range(0, 21), model.SelectAll<DailyTask>().Select(t => t.Sort));
        var reg = new Regex(@"\[FFFF00\](.+)\[-\]");
        // Split keeps the captured group, so one highlighted span gives 3 pieces (before, inside,
        // after) and two spans give 5.
        Assert.All(model.SelectAll<ClassicLevel>(), l => Assert.Contains(reg.Split(l.target).Length, new[] { 3, 5 }));
    }

    [Fact]
    public void PlayerStateSurvivesAReopen()
    {
        var model = new GameModel.Model();
        var level = model.SelectAll<ClassicLevel>()[1];
        level.complete = true;
        model.Update(level);

        // A second Model reads the file written by Update, not the first Model's objects.
        var levels = new GameModel.Model().SelectAll<ClassicLevel>();
        Assert.Equal(new[] { false, true, false }, levels.Select(l => l.complete));
    }

    [Fact]
    public void ReopenRefreshesUpgradeColumnsAndKeepsPlayerState()
    {
        var model = new GameModel.Model();
        var car = model.SelectAll<CarConfig>()[1];
        int unlockCount = car.unlockCount;
        // 99999 should be replaced from config on reopen, while unlock, a player column, should
        // survive.
        car.unlockCount = 99999;
        car.unlock = true;
        model.Update(car);
        Assert.Equal(99999, model.SelectAll<CarConfig>()[1].unlockCount);

        car = new GameModel.Model().SelectAll<CarConfig>()[1];
        Assert.Equal(unlockCount, car.unlockCount);
        Assert.True(car.unlock);
    }

    [Fact]
    public void ReopenAddsConfigRowsTheTableLacks()
    {
        new GameModel.Model();
        using (var connection = new SqliteConnection("Data Source=" + Path.Combine(folder, "SpeedCar.db")))
        {
            connection.Open();
            var command = connection.CreateCommand();
            // Deletes a config row behind the Model's back, so the next reopen has to add it
            // again.
            command.CommandText = "DELETE FROM GoldItem WHERE id = 'adfree'";
            command.ExecuteNonQuery();
        }

        var items = new GameModel.Model().SelectAll<GoldItem>();
        Assert.Equal(5, items.Count);
        // The re-added row comes last, as the fifth item.
        Assert.Equal("adfree", items[4].type);
    }

    [Fact]
    public void GameContextKeepsValuesInPlayerPrefs()
    {
        Assert.Equal("car1", GameContext.Instance.car_config);
        Assert.True(GameContext.Instance.setting_music);
        // A fresh install has no stored version code, so the value is negative.
        Assert.True(GameContext.Instance.install_version_code < 0);

        GameContext.Instance.gold_count = 120;
        GameContext.Instance.setting_music = false;
        GameContext.Instance.last_login_time = 1600000000000L;
        UnityPlayer.Reset();

        Assert.Equal(120, GameContext.Instance.gold_count);
        // The value is stored in PlayerPrefs under its own key name.
        Assert.Equal(120, PlayerPrefs.GetInt("gold_count"));
        Assert.False(GameContext.Instance.setting_music);
        Assert.Equal(1600000000000L, GameContext.Instance.last_login_time);
    }

    [Fact]
    public void ListenerGetsKeyOldAndNewValueUntilRemoved()
    {
        var calls = new List<string>();
        Action<string, int, int, object[]> listener = (key, oldValue, newValue, messages) => calls.Add(key + ":" + oldValue + ">" + newValue);
        GameContext.Instance.RegisterKvListener("level_score", listener);

        GameContext.Instance.level_score = 5;
        // Setting the same value again raises no call, so only one 0>5 entry appears.
        GameContext.Instance.level_score = 5;
        // ResetKv notifies the listener of the drop back to 0.
        GameContext.Instance.ResetKv();
        GameContext.Instance.UnregisterKvListener("level_score", listener);
        // After unregistering, this change is not recorded.
        GameContext.Instance.level_score = 7;

        Assert.Equal(new[] { "level_score:0>5", "level_score:5>0" }, calls);
    }

    [Fact]
    public void OnlyKeptKeysCountAsPrefs()
    {
        Assert.True(GameContext.Instance.ContainsKvPref("level_finish_count"));
        // Only kept keys count; other names return false.
        Assert.False(GameContext.Instance.ContainsKvPref("gold"));
        Assert.False(GameContext.Instance.ContainsKvPref("Task"));
    }
}

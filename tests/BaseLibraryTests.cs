using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using brinenor.scene;
using brinenor.util.time;
using Config.JsonConfig;
using jalriNor.Cs;
using jalriNor.Cs.Delegates;
using player.Util;
using Song.Unity;
using Song.Unity.Sound;
using UnityEngine;
using Util;
using Xunit;

public class BaseLibraryTests
{
    /// <summary>
    /// Exposes the protected BeginProgress so a test can start the helper's own run.
    /// </summary>
    class TestLoadingHelper : BaseLoadingHelper<TestLoadingHelper>
    {
        public void Begin()
        {
            BeginProgress();
        }
    }

    /// <summary>
    /// Adds nothing; it only closes the generic singleton so the test can get an Instance.
    /// </summary>
    class TestSoundManager : AbsSoundManager<TestSoundManager>
    {
    }

    /// <summary>
    /// Logs before each yield, so a caller stepping it by hand sees step1 on the first MoveNext,
    /// step2 on the second, and false on the third.
    /// </summary>
    static IEnumerator TwoSteps(List<string> log)
    {
        log.Add("step1");
        yield return null;
        log.Add("step2");
        yield return null;
    }

    [Fact]
    public void LoadingHelperRunsProcessesInOrderAndWeighsProgress()
    {
        UnityPlayer.Reset();
        var log = new List<string>();
        var helper = TestLoadingHelper.Instance;
        helper.AddProcess(() => log.Add("delegate"));
        helper.AddProcess(TwoSteps(log));

        // PreLoad is stepped by hand here, not through the player, so each MoveNext is one step
        // and Progress is read right after it.
        var run = helper.PreLoad();
        var progress = new List<float>();
        while (run.MoveNext())
        {
            progress.Add(helper.Progress);
        }

        Assert.Equal(new[] { "delegate", "step1", "step2" }, log);
        // The delegate is half of the weight; the coroutine counts only once it has ended.
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 1f }, progress);
        Assert.Equal(1f, helper.Progress);
        // Reaching full progress by hand does not mark the loading finished; the test expects only
        // Begin's run to do that.
        Assert.False(helper.isLoadingFinished);

        // Run as the helper's own coroutine, the end of the processes finishes the loading.
        helper.Begin();
        UnityPlayer.RunFrames(5);
        Assert.True(helper.isLoadingFinished);
    }

    [Fact]
    public void GameObjectHelperReachesInactiveAndNestedChildren()
    {
        UnityPlayer.Reset();
        // Tree: root holds wheel (with child wheel_cap) and body, and body is made inactive.
        var root = new GameObject("root").transform;
        var wheel = new GameObject("wheel").transform;
        wheel.parent = root;
        new GameObject("wheel_cap").transform.parent = wheel;
        var body = new GameObject("body").transform;
        body.parent = root;
        body.gameObject.SetActive(false);

        // A matched child's destroyed descendant is skipped.
        root.ClearChildren("wheel");
        // childCount is read without running a frame, so the matched wheel has to leave root's
        // children at once, leaving only body.
        Assert.Equal(1, root.childCount);

        // body was inactive, so this shows SetActiveAll reaches inactive children.
        GameObjectHelper.SetActiveAll(root, true);
        Assert.True(body.gameObject.activeSelf);

        // With root itself inactive as well, the search must still walk inactive objects to return
        // body.
        root.gameObject.SetActive(false);
        Assert.Same(body, GameObjectHelper.FindFromAllChildren(root, "body"));
    }

    [Fact]
    public void MusicPlayedAgainRunsItsWholeClip()
    {
        UnityPlayer.Reset();
        var music = new GameObject("music").AddComponent<AudioSource>();
        // RunSeconds(0.6f) is 36 frames (0.6 / (1/60) = 36). The replay at 0.6 s restarts the 1 s
        // clip, so at 1.2 s it is 0.6 s in and still playing, and by 1.8 s it has ended and has
        // left currentMusics.
        music.clip = new AudioClip { length = 1f };
        var sounds = TestSoundManager.Instance;

        sounds.PlayMusic(music);
        UnityPlayer.RunSeconds(0.6f);
        sounds.PlayMusic(music);
        UnityPlayer.RunSeconds(0.6f);
        Assert.True(music.isPlaying);
        Assert.Contains(music, sounds.currentMusics);
        UnityPlayer.RunSeconds(0.6f);
        Assert.False(music.isPlaying);
        Assert.Empty(sounds.currentMusics);
    }

    /// <summary>
    /// Builds epoch seconds from a local wall-clock time on a given day of one fixed month, so the
    /// day-boundary checks hold in whatever time zone the machine uses.
    /// </summary>
    static long LocalSeconds(int day, int hour, int minute)
    {
        return TimeHelper.DateTime2JavaUtcSecond(new DateTime(2020, 3, day, hour, minute, 0, DateTimeKind.Local).ToUniversalTime());
    }

    [Fact]
    public void TimeHelperCountsLocalDaysAndFormats()
    {
        UnityPlayer.Reset();
        // 23:59 and 00:01 are two minutes apart but on different local days, so the gap is 1.
        Assert.Equal(1, TimeHelper.GapDay(LocalSeconds(1, 23, 59), LocalSeconds(2, 0, 1)));
        // The later time comes first here and the result is still 3, so the gap is not signed.
        Assert.Equal(3, TimeHelper.GapDay(LocalSeconds(5, 12, 0), LocalSeconds(2, 12, 0)));
        Assert.True(TimeHelper.IsTheSameLocalDay(LocalSeconds(1, 0, 1), LocalSeconds(1, 23, 59)));
        // 86399 is the last second of the first UTC day and 86400 is the first second of the next.
        Assert.False(TimeHelper.IsTheSameUtcDay(86399, 86400));
        // One full day plus 1 h 1 min 1 s leaves 3661 seconds into the day.
        Assert.Equal(3661, TimeHelper.TimeSecondsElapsedToday(86400 + 3661));
        // 3725 s = 1 h 2 min 5 s, padded to two digits each.
        Assert.Equal("01:02:05", TimeHelper.FormatTime000000(3725));
    }

    [Fact]
    public void TimeHandlerRunsEachCycleThenDropsTheEvent()
    {
        UnityPlayer.Reset();
        var manager = TimeHandler.Instance.Default;
        var finished = new List<int>();
        int allHandled = 0;
        // Interval 0.25 s and 3 cycles, so cycles end near 0.25, 0.5 and 0.75 s. After 0.6 s,
        // cycles 0 and 1 are done; after 1.1 s all three are done, the all-handled callback has
        // run once, and the event has left the queue.
        manager.Schedule(0.25f, 3, null, (cur, tot) => finished.Add(cur), () => allHandled++);

        UnityPlayer.RunSeconds(0.6f);
        Assert.Equal(new[] { 0, 1 }, finished);
        UnityPlayer.RunSeconds(0.5f);
        Assert.Equal(new[] { 0, 1, 2 }, finished);
        Assert.Equal(1, allHandled);
        Assert.Equal(0, manager.queSize);
    }

    [Fact]
    public void TimeHandlerDelayFiresOnceAndCancelStopsIt()
    {
        UnityPlayer.Reset();
        var manager = TimeHandler.Instance.Default;
        int fired = 0, cancelledFired = 0;
        manager.ScheduleDelay(0.5f, () => fired++);
        var cancelled = manager.ScheduleDelay(0.5f, () => cancelledFired++);

        // Cancelled at 0.3 s, before either 0.5 s delay is due; then 1 s more passes, well past
        // the due time of the kept one.
        UnityPlayer.RunSeconds(0.3f);
        cancelled.Cancel();
        Assert.Equal(0, fired);
        UnityPlayer.RunSeconds(1f);
        Assert.Equal(1, fired);
        Assert.Equal(0, cancelledFired);
    }

    [Fact]
    public void TimeHandlerPausedEventAddsNoTime()
    {
        UnityPlayer.Reset();
        float acc = 0;
        // acc takes the value passed each frame; the checks treat it as the event's running total
        // of time.
        var eve = TimeHandler.Instance.Default.ScheduleOnFrameUpdate(t => acc = t);
        UnityPlayer.RunSeconds(0.5f);
        eve.Pause();
        float atPause = acc;
        UnityPlayer.RunSeconds(0.5f);
        Assert.Equal(atPause, acc);
        eve.Resume();
        UnityPlayer.RunSeconds(0.5f);
        // The ±0.05 range allows three frames of 1/60 s either way.
        Assert.InRange(acc, atPause + 0.45f, atPause + 0.55f);
    }

    [Fact]
    public void MessageCenterDeliversToListenersUntilRemoved()
    {
        UnityPlayer.Reset();
        var got = new List<object>();
        MessageCenter.DelMessageDelivery listener = kv => got.Add(kv.Values);
        MessageCenter.AddMsgListener("test_progress", listener);
        MessageCenter.SendMessage("test_progress", new KeyValuesUpdate("value", 0.5f));
        MessageCenter.SendMessage("test_other", new KeyValuesUpdate("value", 1f));
        MessageCenter.RemoveMsgListener("test_progress", listener);
        MessageCenter.SendMessage("test_progress", new KeyValuesUpdate("value", 0.7f));

        // Only 0.5 arrives: the other message name has no listener here, and the last send comes
        // after removal.
        Assert.Equal(new object[] { 0.5f }, got);
    }

    [Fact]
    public void JsonConfigLoadsTheSheetsAndFindsBeans()
    {
        UnityPlayer.Reset();
        var config = JsonConfig.Instance;

        Assert.Equal(2, config.tailJson.GetBean("tail2").count);
        // Compared as a double to 3 decimal places.
        Assert.Equal(0.35, config.carJson.GetBean("car2").x, 3);
        Assert.Null(config.carJson.GetBean("none"));
        Assert.Equal(new[] { "Map1_2", "Map2_1", "Map3_1" }, config.endlessJson.GetMaps(1));
        // Past the sheet the maps are generated: one per started block of five ids.
        Assert.Equal(3, config.endlessJson.GetMaps(12).Length);
        // The fifth generated map is of tier 4, named like the others.
        Assert.StartsWith("Map4_", config.endlessJson.GetMaps(20)[4]);
    }

    [Fact]
    public void MalformedSheetFailsConstruction()
    {
        UnityPlayer.Reset();
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "TechConfig");
        // Writes a truncated JSON array into the Resources folder next to the test binaries, where
        // the config loader looks.
        File.WriteAllText(Path.Combine(dir, "#TestBad.json"), "[{\"ID\": \"1\", \"count\": ");

        // ThrowsAny also accepts subclasses of JsonException.
        Assert.ThrowsAny<LitJson.JsonException>(() => new TailJsonConfig("TechConfig/#TestBad"));
    }

    /// <summary>
    /// Stores its handlers in Component.Events under the private static key EventClick; RemoveEvent
    /// and GetObjectEventList find that key by its field name.
    /// </summary>
    class Clicker : System.ComponentModel.Component
    {
        static readonly object EventClick = new object();

        public event EventHandler Click
        {
            add { Events.AddHandler(EventClick, value); }
            remove { Events.RemoveHandler(EventClick, value); }
        }
    }

    struct Pair
    {
        public int a;
        public string b;
    }

    [Fact]
    public void ReflectionHelpersRemoveHandlersAndCloneStructs()
    {
        var clicker = new Clicker();
        clicker.Click += (s, e) => { };
        clicker.Click += (s, e) => { };
        DelegateExtensions.RemoveEvent(clicker, "EventClick");
        Assert.Null(DelegateExtensions.GetObjectEventList(clicker, "EventClick"));

        // A struct holding both a value field and a string field, checked field by field after the
        // copy.
        var pair = ClassHelper.DeepClone(new Pair { a = 3, b = "x" });
        Assert.Equal(3, pair.a);
        Assert.Equal("x", pair.b);
    }

    [Fact]
    public void FloatArrayReadsDotDecimalsUnderACommaLocale()
    {
        var culture = CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma, so a culture-dependent parse would misread "1.5".
        // The finally block restores the culture for later tests.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // Splitting on ',' leaves " 0.25" with a leading space, which must still parse.
            Assert.Equal(new[] { 1.5f, 0.25f }, "1.5, 0.25".Split2FloatArray(','));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}

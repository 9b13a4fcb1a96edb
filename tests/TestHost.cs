using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game as host/ does, on a fresh save folder, and drives it with the host's commands.
/// </summary>
public static class TestHost
{
    /// <summary>A new player: empty save folder, the launch scene, frames until the main page.</summary>
    public static void Start()
    {
        Fresh();
        Host.Program.Launch();
    }

    /// <summary>An empty engine on an empty save folder.</summary>
    public static void Fresh()
    {
        var path = Path.Combine(Path.GetTempPath(), "speedcar-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", path);
        Quit();
    }

    /// <summary>The same player starts the game again: the save folder stays.</summary>
    public static void Restart()
    {
        Quit();
        Host.Program.Launch();
    }

    /// <summary>The process ends: the engine, and the game's process-wide state, start again.</summary>
    static void Quit()
    {
        UnityPlayer.Reset();
        // A new process: the plain singletons (GameContext, GlobalData, ...) start again too.
        foreach (var type in typeof(GameContext).Assembly.GetTypes())
            if (type.BaseType != null && type.BaseType.IsGenericType && type.BaseType.GetGenericTypeDefinition() == typeof(jalriNor.Cs.Singleton<>))
                type.BaseType.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Song.Utils.WSTimer.loginPlatTime = 0;
        foreach (var type in new[] { typeof(Song.Unity.MessageCenter), typeof(Sd.EventCenter.EventCenter) })
            foreach (var field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
                ((System.Collections.IDictionary)field.GetValue(null)).Clear();
    }

    /// <summary>Runs host commands, one a line; fails on a command the host refuses.</summary>
    public static string Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            var error = Host.Program.Command(command);
            if (error != null)
                throw new InvalidOperationException(error);
        }
        return Host.Program.Screen();
    }
}

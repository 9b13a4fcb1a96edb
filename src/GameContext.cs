using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using jalriNor.Cs;

/// <summary>
/// The player's state as key-values: each property is kept in PlayerPrefs under its own name
/// (ints and bools with SetInt, strings and longs with SetString), so PlayerPrefs.GetInt(key)
/// reads the same value. A write that changes a value tells the listeners of its key.
/// </summary>
public class GameContext : Singleton<GameContext>
{
    /// <summary>
    /// Values a new player starts with; every other key starts at 0, false or null.
    /// </summary>
    private readonly Dictionary<string, object> kvDefaults = new Dictionary<string, object>
    {
        { "gold_count", GameConfig.InitCoin },
        { "life_count", GameConfig.InitLife },
        { "install_version_code", -1 },
        { "setting_sound", true },
        { "setting_music", true },
        { "setting_notify", true },
        { "setting_shock", true },
        { "car_config", "car1" },
        { "road_config", "road1" },
        { "tail_config", "tail1" },
        { "barrier_config", "barrier1" },
        { "special_config", "special1" },
        { "change_config", "change1" },
        { "speedup_config", "speedup1" },
    };

    private readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

    public int gold_count { get { return Get<int>(); } set { Set(value); } }
    public int life_count { get { return Get<int>(); } set { Set(value); } }
    public bool adfree { get { return Get<bool>(); } set { Set(value); } }
    public bool rate { get { return Get<bool>(); } set { Set(value); } }
    public int rate_count { get { return Get<int>(); } set { Set(value); } }
    public int login_count { get { return Get<int>(); } set { Set(value); } }
    public int install_version_code { get { return Get<int>(); } set { Set(value); } }
    public long last_login_time { get { return Get<long>(); } set { Set(value); } }
    public long last_task_pop_time { get { return Get<long>(); } set { Set(value); } }
    public int daily_count { get { return Get<int>(); } set { Set(value); } }
    public int claimed_count { get { return Get<int>(); } set { Set(value); } }
    public int daily_task_count { get { return Get<int>(); } set { Set(value); } }
    public bool daily_first_complete { get { return Get<bool>(); } set { Set(value); } }

    // Counters named by the unlock types of the config rows.
    public int classic_complete_count { get { return Get<int>(); } set { Set(value); } }
    public int level_finish_count { get { return Get<int>(); } set { Set(value); } }
    public int login_finish_count { get { return Get<int>(); } set { Set(value); } }
    public int revive_count { get { return Get<int>(); } set { Set(value); } }
    public int endless_best_score { get { return Get<int>(); } set { Set(value); } }
    public int endless_b_level { get { return Get<int>(); } set { Set(value); } }

    public int endless_best_circle { get { return Get<int>(); } set { Set(value); } }
    public int tutor_finished_count { get { return Get<int>(); } set { Set(value); } }

    // The current run; ResetKv clears them.
    public int level_score { get { return Get<int>(); } set { Set(value); } }
    public int level_circle { get { return Get<int>(); } set { Set(value); } }

    public bool setting_sound { get { return Get<bool>(); } set { Set(value); } }
    public bool setting_music { get { return Get<bool>(); } set { Set(value); } }
    public bool setting_notify { get { return Get<bool>(); } set { Set(value); } }
    public bool setting_shock { get { return Get<bool>(); } set { Set(value); } }
    public int barrier_object { get { return Get<int>(); } set { Set(value); } }

    // Equipped skins and the config rows the pools are built from.
    public string car_config { get { return Get<string>(); } set { Set(value); } }
    public string road_config { get { return Get<string>(); } set { Set(value); } }
    public string tail_config { get { return Get<string>(); } set { Set(value); } }
    public string barrier_config { get { return Get<string>(); } set { Set(value); } }
    public string special_config { get { return Get<string>(); } set { Set(value); } }
    public string change_config { get { return Get<string>(); } set { Set(value); } }
    public string speedup_config { get { return Get<string>(); } set { Set(value); } }

    /// <summary>
    /// The tutorial runs until GameConfig.TutorCount runs have finished.
    /// </summary>
    public bool IsTutorFinished()
    {
        return tutor_finished_count >= GameConfig.TutorCount;
    }

    /// <summary>
    /// Clears the keys of the current run, telling their listeners.
    /// </summary>
    public void ResetKv()
    {
        level_score = 0;
        level_circle = 0;
    }

    /// <summary>
    /// True when key is one of the properties, that is a key kept here.
    /// </summary>
    public bool ContainsKvPref(string key)
    {
        return GetType().GetProperty(key) != null;
    }

    public T GetKvPref<T>(string key)
    {
        object def;
        kvDefaults.TryGetValue(key, out def);
        object value;
        if (typeof(T) == typeof(int))
        {
            value = PlayerPrefs.GetInt(key, def == null ? 0 : (int)def);
        }
        else if (typeof(T) == typeof(bool))
        {
            value = PlayerPrefs.GetInt(key, def != null && (bool)def ? 1 : 0) != 0;
        }
        else if (typeof(T) == typeof(long))
        {
            value = long.Parse(PlayerPrefs.GetString(key, "0"));
        }
        else
        {
            value = PlayerPrefs.GetString(key, (string)def);
        }
        return (T)value;
    }

    /// <summary>
    /// Stores the value and, when it differs from the old one, calls the key's listeners with the
    /// key, the old value and the new value.
    /// </summary>
    private void Set<T>(T value, [CallerMemberName] string key = null)
    {
        T oldValue = GetKvPref<T>(key);
        if (value is int || value is bool)
        {
            PlayerPrefs.SetInt(key, Convert.ToInt32(value));
        }
        else
        {
            PlayerPrefs.SetString(key, Convert.ToString(value));
        }
        PlayerPrefs.Save();
        List<Delegate> list;
        if (Equals(oldValue, value) || !listeners.TryGetValue(key, out list))
        {
            return;
        }
        foreach (var listener in list.ToArray())
        {
            if (listener is Action<string, T, T, object[]>)
            {
                ((Action<string, T, T, object[]>)listener)(key, oldValue, value, new object[0]);
            }
            else if (listener is Action<object, object>)
            {
                ((Action<object, object>)listener)(oldValue, value);
            }
        }
    }

    public void RegisterKvListener<T>(string key, Action<string, T, T, object[]> listener)
    {
        AddListener(key, listener);
    }

    public void UnregisterKvListener<T>(string key, Action<string, T, T, object[]> listener)
    {
        List<Delegate> list;
        if (listeners.TryGetValue(key, out list))
        {
            list.Remove(listener);
        }
    }

    /// <summary>
    /// The older form: the listener gets the old and the new value.
    /// </summary>
    public void RegisterKeyListener(string key, Action<object, object> listener)
    {
        AddListener(key, listener);
    }

    private void AddListener(string key, Delegate listener)
    {
        List<Delegate> list;
        if (!listeners.TryGetValue(key, out list))
        {
            list = new List<Delegate>();
            listeners[key] = list;
        }
        list.Add(listener);
    }

    private T Get<T>([CallerMemberName] string key = null)
    {
        return GetKvPref<T>(key);
    }
}

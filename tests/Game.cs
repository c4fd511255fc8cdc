using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyvalin.BallTrajectory;
using DG.Tweening;
using LapinerTools.Steam;
using QuickGolf;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the example host runs it from GameSettings.json. Statics and PlayerPrefs are reset around each
/// test, and what the stand-ins print is kept in Output.
/// </summary>
sealed class Game : IDisposable
{
    static readonly TextWriter console = Console.Out;
    static readonly Dictionary<FieldInfo, object> emptyHandlers =
        new[] { typeof(GameEvent), typeof(MenuEvent), typeof(MenuEventGameOver), typeof(GameTestEvent), typeof(MenuTestEvent), typeof(AdsCtrl), typeof(PullCtrl) }
        .SelectMany(type => type.GetFields(BindingFlags.Public | BindingFlags.Static)).ToDictionary(field => field, field => field.GetValue(null));
    readonly StringWriter output = new StringWriter();

    public Game(string settingsPath = null)
    {
        Reset();
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
        Host = new Host(settingsPath ?? SettingsPath);
    }

    public static string SettingsPath { get { return Path.Combine(AppContext.BaseDirectory, "GameSettings.json"); } }

    public Host Host { get; private set; }
    public string Output { get { return output.ToString(); } }
    public MenuStates State { get { return Get<MenuHandler>().State; } }
    public Vector2 BallVelocity { get { return Get<Ball>().GetComponent<Rigidbody2D>().velocity; } }

    /// <summary>
    /// A copy of the settings file with one text replaced.
    /// </summary>
    public static string Settings(string from, string to)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, File.ReadAllText(SettingsPath).Replace(from, to));
        return path;
    }

    public static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
    public static bool Active(string name) { return GameObject.Find(name) != null; }

    public T Get<T>() { return Host.Context.Container.Resolve<T>(); }

    public void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Do(line);
    }

    /// <summary>
    /// Ends this session of the game and starts the next, keeping PlayerPrefs.
    /// </summary>
    public void Relaunch()
    {
        Host.Context.Dispose();
        Reset();
        Host = new Host(SettingsPath);
    }

    public void Dispose()
    {
        Host.Context.Dispose();
        Reset();
        Console.SetOut(console);
    }

    static void Reset()
    {
        Engine.Reset();
        DOTween.Clear();
        foreach (var handler in emptyHandlers) handler.Key.SetValue(null, handler.Value);
        SteamUserStats.Achievements.Clear();
        SteamLeaderboardsMain.Instance.Scores.Clear();
        LeaderBoardCtrl.Calls.Clear();
    }
}

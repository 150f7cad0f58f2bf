using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine with the host's scenes and a fresh save folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    public const int ApiPort = 38471;
    static bool _registered;
    readonly StringWriter _log = new StringWriter();

    // What the game logged (the engine's Debug writes to standard error).
    protected string Log { get { return _log.ToString(); } }

    protected GameTest()
    {
        if (!_registered)
        {
            _registered = true;
            // The game server's host goes to the api stand-in; this machine's servers are reached directly.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ApiPort);
            Environment.SetEnvironmentVariable("no_proxy", "127.0.0.1,localhost");
            Application.dataPath = Root;
            DebugMenu.lanAddressPrefix = "http://127.0.0.";
            Scenes.Register();
        }
        Console.SetError(_log);
        Engine.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory("runner").FullName;
        App.pause(false);
        App.pauseDebug(false);
        DebugMenu.debugMapPartsString.Clear();
        AudioSource.played.Clear();
    }

    public void Dispose()
    {
        Engine.Reset();
    }

    public static string Root
    {
        get
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "StreamingAssets"))) dir = dir.Parent;
            return dir.FullName;
        }
    }

    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Step(1);
    }

    protected static void Run(float seconds)
    {
        Engine.Step((int)Math.Round(seconds * 60));
    }

    // Steps frames until done; slow frames give background HTTP time to answer.
    protected static void RunUntil(Func<bool> done, float seconds = 10, bool slow = false)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++)
        {
            Engine.Step(1);
            if (slow) Thread.Sleep(10);
        }
        Assert.True(done(), "timed out");
    }

    protected static void Tap(string name)
    {
        GameObject.Find(name).SendMessage("OnClick");
        Engine.Step(1);
    }

    // The BaseManager prefab alone: params, profile and sound loaded.
    protected static void BaseManager()
    {
        UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Common/BaseManager"));
        Engine.Step(1);
    }

    // Sets a private field as the inspector would (target a Type for a static field).
    protected static void Set(object target, string field, object value)
    {
        var type = target as Type ?? target.GetType();
        System.Reflection.FieldInfo info = null;
        for (; info == null; type = type.BaseType)
        {
            info = type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static
                | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        }
        info.SetValue(target is Type ? null : target, value);
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// Battle with map part 1 made of rows (part 2 empty), played from the start button on.
    /// </summary>
    protected static void StartRun(string rows = "[]")
    {
        DebugMenu.debugMapPartsString["1"] = rows;
        DebugMenu.debugMapPartsString["2"] = "[]";
        Load("Battle");
        Run(0.5f);
        Tap("StartButton");
        RunUntil(() => GameObject.Find("PauseButton") != null);
        Run(0.05f);
    }

    protected static Obstacle FirstObstacle()
    {
        Obstacle first = null;
        foreach (var o in UnityEngine.Object.FindObjectsOfType<Obstacle>())
        {
            if (first == null || o.roadPos < first.roadPos) first = o;
        }
        return first;
    }
}

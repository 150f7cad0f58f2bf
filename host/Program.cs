// The console host: sets the paths, loads a scene and drives frames from commands read on stdin.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
    static int _soundsShown;

    public static void Main(string[] args)
    {
        string scene = "StartUp", data = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else scene = args[i];
        }
        Application.dataPath = FindRoot();
        Application.persistentDataPath = data
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "runner-game");
        Directory.CreateDirectory(Application.persistentDataPath);
        DebugMenu.lanAddressPrefix = "http://127.0.0.";
        Scenes.Register();
        Application.LoadLevel(scene);
        Engine.Step(1);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length > 0 && !Run(words[0], words.Length > 1 ? words[1].Trim() : "")) break;
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + line.Trim() + ": " + e.Message);
                Console.Error.WriteLine(e);
            }
        }
    }

    static string FindRoot()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            if (Directory.Exists(Path.Combine(dir.FullName, "StreamingAssets"))) return dir.FullName;
        }
        return Directory.GetCurrentDirectory();
    }

    static bool Run(string command, string arg)
    {
        switch (command)
        {
            case "wait":
                for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 60); i > 0; i--)
                {
                    Engine.Step(1);
                    Thread.Sleep(1);
                }
                return true;
            case "tap":
                var go = GameObject.Find(arg);
                if (go == null) throw new ArgumentException("no active object " + arg);
                go.SendMessage("OnClick");
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                break;
            case "gui":
                int space = arg.LastIndexOf(' '), n;
                if (space > 0 && int.TryParse(arg.Substring(space + 1), out n)) arg = arg.Substring(0, space);
                else n = 1;
                GUI.QueueClick(arg, n);
                break;
            case "jump":
                Me().Jump();
                break;
            case "slide":
                Me().FlyLow();
                break;
            case "left":
            case "right":
                int lane = (int)Me().laneType + (command == "left" ? -1 : 1);
                Me().MoveLane((LaneType)Math.Clamp(lane, (int)LaneType.Left, (int)LaneType.Right), 0.125f, null);
                break;
            case "show":
                Show();
                return true;
            case "quit":
                return false;
            default:
                throw new ArgumentException("unknown command");
        }
        Engine.Step(1);
        return true;
    }

    static Player Me()
    {
        if (Player.instance == null) throw new InvalidOperationException("no player");
        return Player.instance;
    }

    static void Show()
    {
        Console.WriteLine("scene: " + Application.loadedLevelName);
        foreach (var label in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.gameObject.activeInHierarchy))
        {
            Console.WriteLine(label.name + ": " + label.text);
        }
        foreach (var sprite in UnityEngine.Object.FindObjectsOfType<UISprite>().Where(s => s.gameObject.activeInHierarchy))
        {
            Console.WriteLine(sprite.name + ": " + sprite.spriteName + (sprite.fillAmount < 1f ? FormattableString.Invariant($" (fill {sprite.fillAmount:F2})") : ""));
        }
        if (GUI.texts.Count > 0) Console.WriteLine("gui: " + string.Join(" | ", GUI.texts));
        if (Player.instance != null)
        {
            var p = Player.instance.transform.position;
            Console.WriteLine(FormattableString.Invariant($"player: {Player.instance.laneType} ({p.x:F2}, {p.y:F2}, {p.z:F2})"));
        }
        var d = Profile.playerData;
        if (d != null) Console.WriteLine($"score {d._score} hiScore {d._hiScore} hp {d._hp} model {d._modelNo}");
        var t = Profile.tempData;
        if (t != null) Console.WriteLine(FormattableString.Invariant($"distance {t.distance:F1} kiraKira {t.kiraKira} vacuumPower {t.vacuumPower}"));
        var played = AudioSource.played;
        if (played.Count > _soundsShown) Console.WriteLine("played: " + string.Join(", ", played.Skip(_soundsShown)));
        _soundsShown = played.Count;
        var baseManager = GameObject.Find("BaseManager");
        var bgm = baseManager != null ? baseManager.GetComponent<AudioSource>() : null;
        if (bgm != null && bgm.isPlaying && bgm.clip != null) Console.WriteLine("bgm: " + bgm.clip.name);
    }
}

// Stand-in for the Unity engine (UnityEngine): Time, Debug, Application, SystemInfo, Resources, Input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double realtime;
        static float scale = 1f;

        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Engine.time; } }
        public static float realtimeSinceStartup { get { return (float)realtime; } }
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = Math.Max(0f, value); }
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true here; Unity gives true only in development builds and the editor.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.Error.WriteLine("[Log] " + message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("[Warning] " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("[Error] " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("[Exception] " + exception); }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        IPhonePlayer,
        Android,
    }

    public enum SystemLanguage
    {
        English,
        Japanese,
    }

    public static class Application
    {
        public static string dataPath { get; set; } = Directory.GetCurrentDirectory();
        public static string persistentDataPath { get; set; } = Path.GetTempPath();
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        /// <summary>
        /// Fixed to LinuxPlayer whatever the host, where Unity reports the platform the player runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int targetFrameRate { get; set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";

        public static SystemLanguage systemLanguage
        {
            // Only Japanese or English can come out (any non-Japanese culture gives English),
            // while Unity reports many more languages.
            get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
        }

        public static void OpenURL(string url) { Console.Error.WriteLine("[OpenURL] " + url); }
        public static void LoadLevel(string name) { Engine.QueueLoad(name, false); }
        public static void LoadLevelAdditive(string name) { Engine.QueueLoad(name, true); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720; Unity gives the actual screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class SystemInfo
    {
        static string id;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id == null)
                {
                    id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
                    if (id == "")
                    {
                        byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName));
                        id = Convert.ToHexString(hash).ToLowerInvariant();
                    }
                }
                return id;
            }
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static Object Load(string path)
        {
            Object found = Engine.Template(path);
            if (found != null || Engine.assets.TryGetValue(path, out found))
            {
                return found;
            }
            // A file found on disk always comes back as a TextAsset, whatever its extension; Unity
            // returns an asset of the stored type.
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault() : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string prefix = path.TrimEnd('/') + "/";
            return Engine.assets.Where(a => a.Key.StartsWith(prefix, StringComparison.Ordinal) && a.Value is T).Select(a => (T)a.Value).ToArray();
        }
    }

    public enum KeyCode
    {
        Space,
        Return,
        Escape,
        A,
        D,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// Always zero here, unlike Unity on touch devices.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static void PressKey(KeyCode key) { pressed.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            pressed.Clear();
            down.Clear();
        }
    }
}

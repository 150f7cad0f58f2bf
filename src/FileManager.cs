using System.IO;
using UnityEngine;

/// <summary>
/// Text files under persistentDataPath by key, each with a backup copy; a missing file reads as empty.
/// </summary>
public static class FileManager
{
    public static string Read(string key)
    {
        return read(path(key));
    }

    public static void Write(string key, string text)
    {
        File.WriteAllText(path(key), text);
    }

    public static string ReadBackup(string key)
    {
        return read(path(key) + ".bak");
    }

    public static void WriteBackup(string key, string text)
    {
        File.WriteAllText(path(key) + ".bak", text);
    }

    private static string path(string key)
    {
        return Application.persistentDataPath + "/" + key + ".txt";
    }

    private static string read(string file)
    {
        return File.Exists(file) ? File.ReadAllText(file) : string.Empty;
    }
}

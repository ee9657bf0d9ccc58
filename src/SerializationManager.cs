/*
 * Saves single bool or int values as text files named by key in the app's persistent data folder,
 * and reads them back. A missing file gives the caller's default, which is false for ReadFileBool.
 */
using System.IO;
using UnityEngine;

public static class SerializationManager
{
    public static bool ReadFileBool(string key, bool defaultValue = false)
    {
        string value = ReadFile(key);
        // bool.Parse accepts the True or False text that SaveFile writes; any other content throws
        // FormatException.
        return value == null ? defaultValue : bool.Parse(value);
    }

    public static int ReadFileInt(string key, int defaultValue)
    {
        string value = ReadFile(key);
        return value == null ? defaultValue : int.Parse(value);
    }

    public static void SaveFile(string key, bool value)
    {
        File.WriteAllText(GetPath(key), value.ToString());
    }

    public static void SaveFile(string key, int value)
    {
        File.WriteAllText(GetPath(key), value.ToString());
    }

    private static string ReadFile(string key)
    {
        return File.Exists(GetPath(key)) ? File.ReadAllText(GetPath(key)) : null;
    }

    private static string GetPath(string key)
    {
        return Path.Combine(Application.persistentDataPath, key);
    }
}

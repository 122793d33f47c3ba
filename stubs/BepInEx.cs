// Stand-in for the BepInEx plug-in loader: only the members the plug-in uses.
using System;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    public sealed class BepInPlugin(string GUID, string Name, string Version) : Attribute
    {
        public readonly string GUID = GUID, Name = Name, Version = Version;
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            // The working directory stands for the game's folder.
            BepInPlugin info = GetType().GetCustomAttribute<BepInPlugin>()!;
            Logger = new ManualLogSource(info.Name);
            Config = new ConfigFile(Path.Combine("BepInEx", "config", info.GUID + ".cfg"));
        }

        protected ManualLogSource Logger { get; }

        public ConfigFile Config { get; }
    }
}

namespace BepInEx.Configuration
{
    public sealed class ConfigFile(string path)
    {
        // Reads `key = value` under `[section]`; the default stands where the file or key is missing.
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            string current = "";
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : [])
            {
                string[] pair = line.Split('=', 2, StringSplitOptions.TrimEntries);
                if (line.TrimStart().StartsWith('['))
                {
                    current = line.Trim(' ', '\t', '[', ']');
                }
                else if (current == section && pair.Length == 2 && pair[0] == key)
                {
                    return new ConfigEntry<T>((T)Convert.ChangeType(pair[1], typeof(T)));
                }
            }
            // BepInEx writes the file with each bound default and description, but this stub only
            // reads the file and never creates or saves it.
            return new ConfigEntry<T>(defaultValue);
        }
    }

    public sealed class ConfigEntry<T>(T value)
    {
        public T Value { get; } = value;
    }
}

namespace BepInEx.Logging
{
    public sealed class ManualLogSource(string sourceName)
    {
        public void LogInfo(object data) => Console.WriteLine($"[Info: {sourceName}] {data}");

        public void LogWarning(object data) => Console.WriteLine($"[Warning: {sourceName}] {data}");
    }
}

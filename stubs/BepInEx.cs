// Stand-in for the BepInEx plug-in loader, which can't be had here: only the members the plug-in uses.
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
        public string GUID { get; } = GUID;

        public string Name { get; } = Name;

        public string Version { get; } = Version;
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
            foreach (string raw in File.Exists(path) ? File.ReadAllLines(path) : [])
            {
                string line = raw.Trim();
                int equals = line.IndexOf('=');
                if (line.StartsWith('[') && line.EndsWith(']'))
                {
                    current = line[1..^1].Trim();
                }
                else if (current == section && equals > 0 && line[..equals].Trim() == key)
                {
                    return new ConfigEntry<T>((T)Convert.ChangeType(line[(equals + 1)..].Trim(), typeof(T)));
                }
            }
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

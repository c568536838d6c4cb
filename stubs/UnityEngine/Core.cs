// Stand-in for the engine's static services: time, saved preferences, the log, the application,
// keyboard input and math, as the scripts use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        /// <summary>The frame's time times timeScale.</summary>
        public static float deltaTime { get; internal set; }
    }

    /// <summary>Kept in a key=value file in the working directory, read at first use and written by Save.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        internal static Dictionary<string, int> Prefs => prefs ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return Prefs.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>Takes effect at the end of the current frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingLoad = name;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Opens link: " + url);
        }

        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.quit = true;
            Console.WriteLine("The game quits.");
        }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only Escape exists here, unlike the engine's full key list, so the "key" command accepts
        /// only Escape.
        /// </summary>
        Escape
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    public static class Mathf
    {
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
}

namespace UnityEngine.SocialPlatforms.Impl
{
}

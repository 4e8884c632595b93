// Stand-in for the Unity engine: the device side. The console is standard output, PlayerPrefs
// live in memory for the run, and quitting ends the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            // A null message prints an empty line here, where Unity prints Null.
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// A missing key reads as 0 or "".
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out object value) && value is int i ? i : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out object value) && value is string s ? s : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    /// <summary>
    /// Only Low and High exist here. Unity's enum also has BelowNormal and Normal, so High has a
    /// different numeric value.
    /// </summary>
    public enum ThreadPriority
    {
        Low,
        High
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class Application
    {
        public static ThreadPriority backgroundLoadingPriority { get; set; }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }
}

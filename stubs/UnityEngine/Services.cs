// Stand-in for the Unity engine (UnityEngine): the console log, stored prefs (kept in memory for the run),
// Resources, Random, Input and WaitForSeconds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        /// <summary>
        /// Unity's LogWarning adds no text to the message; this stub prints it to standard output
        /// with a Warning prefix.
        /// </summary>
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class Resources
    {
        public static Object Load(string path) => EngineHost.resources.TryGetValue(path, out var asset) ? asset : null;
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        // minInclusive to maxExclusive.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
        }
    }

    public enum KeyCode
    {
        None = 0,
        F8 = 289
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => EngineHost.pressedKeys.Contains(key);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

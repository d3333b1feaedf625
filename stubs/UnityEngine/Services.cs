// Stand-in for the Unity engine's services (UnityEngine): time, screen, application, saved
// preferences, input, logging, GUI labels and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame here lasts exactly a thirtieth of a second whatever the real time, and
        /// fixedDeltaTime has no setter, unlike Unity.
        /// </summary>
        const float frameTime = 1f / 30;
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledDeltaTime { get { return frameTime; } }
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedDeltaTime { get { return 0.02f; } }

        internal static void Advance()
        {
            deltaTime = frameTime * timeScale;
            time += deltaTime;
            realtimeSinceStartup += frameTime;
        }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string persistentDataPath = ".";
        public static bool quitting { get; private set; }

        /// <summary>
        /// Unity's Quit ends the player; here it only prints a log line and sets a flag.
        /// </summary>
        public static void Quit()
        {
            Engine.Print("log: application quit");
            quitting = true;
        }
    }

    /// <summary>Whole numbers by key, kept in a file in the persistent data folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum KeyCode
    {
        Mouse0
    }

    /// <summary>The pointer as the host sets it: a press this frame, a release this frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool pressed, released;

        public static void Press(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            pressed = true;
        }

        public static void Release() { released = true; }

        /// <summary>
        /// The key is ignored here, so any key reports the pointer's release, where Unity checks
        /// the key given.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return released; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("log: " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { Engine.Labels.Add(text); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}

// Stand-in for the Unity engine: input, screen, cursor, time, saved prefs, the log and quitting.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The mouse as the host sets it; only the left button (0) is fed.
    /// </summary>
    public static class Input
    {
        private static bool held, down, up;

        public static Vector3 mousePosition => Engine.MousePosition;

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        public static float GetAxis(string axisName) => axisName == "Mouse X" ? Engine.MouseX : axisName == "Mouse Y" ? Engine.MouseY : 0f;

        internal static void BeginFrame()
        {
            down = Engine.MouseHeld && !held;
            up = !Engine.MouseHeld && held;
            held = Engine.MouseHeld;
        }
    }

    /// <summary>
    /// A fixed 1920 by 1080 screen.
    /// </summary>
    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    /// <summary>
    /// The cursor's lock and visibility, as the scripts last set them.
    /// </summary>
    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    /// <summary>
    /// Every frame lasts Engine.FrameTime, in game and unscaled time alike.
    /// </summary>
    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
        public static float unscaledDeltaTime => Engine.FrameTime;
    }

    /// <summary>
    /// Saved values, kept in memory for the life of the process.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;

        public static void Save()
        {
        }
    }

    /// <summary>
    /// The log, written to the console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    /// <summary>
    /// Quitting only records the request, for the host to act on.
    /// </summary>
    public static class Application
    {
        public static void Quit() => Engine.QuitCalled = true;
    }
}

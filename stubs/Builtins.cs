// Stand-in for the Unity engine: input, time, saved prefs, the log, and the built-in components,
// UI, scene and text types the game uses. Sound and particles only keep their playing state; a
// rigidbody only sums its pushes (no simulation).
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

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Application
    {
        // Only recorded, for the host to act on.
        public static void Quit() => Engine.QuitCalled = true;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>
    /// Plays its clip until the clip's length has passed, or with loop until Stop.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        private bool playing;
        private float startedAt;

        public bool isPlaying => playing && (loop || Engine.now < startedAt + clip.length);

        public void Play()
        {
            playing = clip != null;
            startedAt = Engine.now;
        }

        public void Stop() => playing = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Component
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    /// <summary>
    /// Keeps the sums of the forces and torques it is given.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 addedForce { get; private set; }
        public Vector3 addedTorque { get; private set; }

        public void AddForce(Vector3 force) => addedForce += force;
        public void AddTorque(Vector3 torque) => addedTorque += torque;
    }

    /// <summary>
    /// A UI element's placement, its anchored position kept as a Vector3.
    /// </summary>
    public class RectTransform
    {
        public Vector3 anchoredPosition;
    }

    public class Texture2D : Object
    {
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Engine.Click fires onClick while the button is interactable and shown.
    /// </summary>
    public class Button : Component
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private Action listeners;

            public void AddListener(Action call) => listeners += call;
            internal void Invoke() => listeners?.Invoke();
        }
    }

    public class Image : Component
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get; } = new RectTransform();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// Loads a scene registered with Engine.RegisterScene, at the start of the next frame.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text = "";
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}

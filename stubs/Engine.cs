// Stand-in for the Unity engine: the host's entry, which holds the scene and steps its frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The host's part: fixed frames, mouse input, button clicks, scenes to load, the quit request.
    /// </summary>
    public static class Engine
    {
        // A power of two, so that game time adds up exactly frame after frame.
        public const float FrameTime = 1f / 64f;

        internal static float now;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(GameObject obj, float due)> destroyQueue = new List<(GameObject, float)>();
        internal static string activeScene = "", pendingScene;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static bool MouseHeld { get; set; }
        public static Vector3 MousePosition { get; set; }
        public static float MouseX { get; set; }
        public static float MouseY { get; set; }
        public static bool QuitCalled { get; internal set; }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        // One frame: a scene load asked for last frame, Start and Update, the routines whose wait
        // is over, then the destructions due. The mouse axes last one frame.
        public static void Step()
        {
            if (pendingScene != null)
            {
                LoadPendingScene();
            }
            now += FrameTime;
            Input.BeginFrame();
            Coroutine[] waiting = coroutines.ToArray();
            MonoBehaviour[] behaviours = Behaviours();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.isActiveAndEnabled && !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && b.isActiveAndEnabled))
            {
                behaviour.Send("Update");
            }
            foreach (Coroutine coroutine in waiting)
            {
                coroutine.Resume();
            }
            coroutines.RemoveAll(c => c.done);
            foreach ((GameObject obj, float due) entry in destroyQueue.Where(d => d.due <= now).ToList())
            {
                destroyQueue.Remove(entry);
                entry.obj.DestroyNow();
            }
            MouseX = MouseY = 0f;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
            {
                Step();
            }
        }

        // Only an interactable, shown button hears the click.
        public static void Click(UI.Button button)
        {
            if (button.interactable && button.gameObject.activeInHierarchy)
            {
                button.onClick.Invoke();
            }
        }

        // Back to a new process: no scene, no saved prefs, no input, no quit.
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            PlayerPrefs.values.Clear();
            MouseHeld = QuitCalled = false;
            Input.BeginFrame();
        }

        internal static MonoBehaviour[] Behaviours() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();

        private static void LoadPendingScene()
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList())
            {
                root.DestroyNow();
            }
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            activeScene = pendingScene;
            pendingScene = null;
            scenes[activeScene]();
        }
    }
}

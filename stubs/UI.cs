// Stand-in for the Unity engine: the UI, scene and text types the game uses.
using System;

namespace UnityEngine.UI
{
    /// <summary>
    /// A button; Engine.Click fires onClick while it is interactable and shown.
    /// </summary>
    public class Button : Component
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        /// <summary>
        /// The listeners called on a click.
        /// </summary>
        public class ButtonClickedEvent
        {
            private Action listeners;

            public void AddListener(Action call) => listeners += call;
            internal void Invoke() => listeners?.Invoke();
        }
    }

    /// <summary>
    /// A UI image with a colour and a placement.
    /// </summary>
    public class Image : Component
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get; } = new RectTransform();
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A loaded scene.
    /// </summary>
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// Loads a scene that the host registered with Engine.RegisterScene; the load happens at the
    /// start of the next frame.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace TMPro
{
    /// <summary>
    /// Text shown in the world or on a canvas.
    /// </summary>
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

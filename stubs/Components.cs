// Stand-in for the Unity engine: the built-in components the game uses. Sound and particles only
// keep their playing state; a rigidbody only sums its pushes (no simulation).
namespace UnityEngine
{
    /// <summary>
    /// A sound of a given length.
    /// </summary>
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

    /// <summary>
    /// Emits from Play until Stop.
    /// </summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>
    /// A camera; nothing is rendered.
    /// </summary>
    public class Camera : Component
    {
    }

    /// <summary>
    /// The opacity of a group of UI elements.
    /// </summary>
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

    /// <summary>
    /// An image asset.
    /// </summary>
    public class Texture2D : Object
    {
    }
}

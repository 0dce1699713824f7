// Stand-in for the Unity engine: scene objects, components, their lifecycle messages and
// coroutines, run frame by frame by Engine. No rendering, physics or sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (Component component in original.components)
            {
                copy.Attach((Component)component.MemberwiseClone());
            }
            return copy;
        }

        // Removal happens at the end of the frame, or once the delay has passed.
        public static void Destroy(Object obj, float t = 0f) => Engine.destroyQueue.Add(((GameObject)obj, Engine.now + t));

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    /// <summary>
    /// An object of the scene: a transform, components, and an active flag that children follow.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            List<MonoBehaviour> running = Engine.Behaviours().Where(b => b.isActiveAndEnabled).ToList();
            activeSelf = value;
            foreach (MonoBehaviour behaviour in Engine.Behaviours().Where(b => running.Contains(b) != b.isActiveAndEnabled))
            {
                behaviour.Send(value ? "OnEnable" : "OnDisable");
            }
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && behaviour.isActiveAndEnabled)
            {
                behaviour.Send("OnEnable");
            }
            return component;
        }

        // Its children stay behind, inactive with it, until the scene is unloaded.
        internal void DestroyNow()
        {
            SetActive(false);
            Engine.objects.Remove(this);
        }
    }

    /// <summary>
    /// A part attached to a game object.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// Position and rotation local to the parent; the world values follow the parent chain.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent;

        public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 position => parent == null ? localPosition : parent.position + parent.rotation * localPosition;

        public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        // Callers turn about a unit axis, where this equals a turn by axis * angle.
        public void Rotate(Vector3 axis, float angle) => Rotate(axis * angle);
    }

    /// <summary>
    /// A script: its Start, Update, OnEnable and OnDisable, private or not, are called by name.
    /// </summary>
    public class MonoBehaviour : Component
    {
        private bool enabledValue = true;
        internal bool started;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                bool wasRunning = isActiveAndEnabled;
                enabledValue = value;
                if (wasRunning != isActiveAndEnabled)
                {
                    Send(value ? "OnEnable" : "OnDisable");
                }
            }
        }

        internal bool isActiveAndEnabled => enabledValue && gameObject.activeInHierarchy;

        public Coroutine StartCoroutine(IEnumerator routine) => new Coroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => routine.done = true;

        internal void Send(string message)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions;
            GetType().GetMethod(message, flags, Type.EmptyTypes)?.Invoke(this, flags, null, null, null);
        }
    }

    /// <summary>
    /// A running routine, resumed each frame once what it last yielded is over.
    /// </summary>
    public sealed class Coroutine
    {
        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private object wait;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            Engine.coroutines.Add(this);
            Advance();
        }

        internal void Resume()
        {
            // A routine stops for good once its object is deactivated or destroyed.
            done = done || !owner.gameObject.activeInHierarchy;
            bool ready = wait switch
            {
                WaitForSeconds seconds => Engine.now >= seconds.until,
                Coroutine other => other.done,
                _ => true
            };
            if (!done && ready)
            {
                Advance();
            }
        }

        private void Advance()
        {
            done = !routine.MoveNext();
            wait = done ? null : routine.Current;
        }
    }

    /// <summary>
    /// Waits this many seconds of game time.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float until;

        public WaitForSeconds(float seconds) => until = Engine.now + seconds;
    }

    /// <summary>
    /// Waits on the unscaled clock, which here runs with the frames as game time does.
    /// </summary>
    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float seconds) : base(seconds)
        {
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class Header : Attribute
    {
        public Header(string header)
        {
        }
    }
}

// Stand-in of the Unity engine: only the members that the scripts, the example and the tests call.
// Objects live in memory, time is a clock that the host advances, and PlayerPrefs are not saved.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> live = new List<Object>();

        /// <summary>
        /// Inactive objects count here too, in order of creation; Unity's FindObjectOfType skips
        /// inactive objects by default.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object => live.OfType<T>().FirstOrDefault();

        /// <summary>
        /// True for a live object, false for null or one that is gone.
        /// </summary>
        public static implicit operator bool(Object obj) => live.Contains(obj);
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        /// <summary>
        /// A plain field, so any string is accepted, unlike Unity, which throws for a tag not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// The name is ignored and not stored, unlike Unity, where it becomes the object's name.
        /// </summary>
        public GameObject(string name) => live.Add(this);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            this.components.Add(component);
            live.Add(component);
            if (this.activeSelf)
            {
                component.Wake();
            }
            return component;
        }

        public T GetComponent<T>() => this.components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Activating the object wakes the components that were added while it was inactive.
        /// </summary>
        public void SetActive(bool value)
        {
            this.activeSelf = value;
            if (value)
            {
                this.components.ForEach(c => c.Wake());
            }
        }

        /// <summary>
        /// Calls the method, private too, on each component that has it.
        /// </summary>
        public void SendMessage(string methodName, object value) => this.components.ForEach(c => c.Call(methodName, value));
    }

    public class Component : Object
    {
        private bool awake;

        public GameObject gameObject { get; internal set; }

        public string tag => this.gameObject.tag;

        public T GetComponent<T>() => this.gameObject.GetComponent<T>();

        internal void Wake()
        {
            if (!this.awake)
            {
                this.awake = true;
                this.Call("Awake");
                PlayerLoop.starting.Add(this);
            }
        }

        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = this.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);

        public void Invoke(string methodName, float time) => PlayerLoop.Schedule(time, () => this.Call(methodName));

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // A yield of null or anything other than WaitForSeconds resumes within the same
                // Advance, while Unity waits for the next frame.
                PlayerLoop.Schedule((routine.Current as WaitForSeconds)?.seconds ?? 0f, () => this.StartCoroutine(routine));
            }
            return new Coroutine();
        }
    }

    public static class PlayerLoop
    {
        internal static readonly List<Component> starting = new List<Component>();

        private static readonly List<(float due, Action call)> pending = new List<(float, Action)>();

        private static float time;

        internal static void Schedule(float delay, Action call) => pending.Add((time + delay, call));

        /// <summary>
        /// Advances the clock, running Start and then each call as it falls due.
        /// </summary>
        public static void Advance(float seconds)
        {
            float end = time + seconds;
            while (true)
            {
                Component[] starts = starting.Where(c => c.gameObject.activeSelf).ToArray();
                starting.RemoveAll(starts.Contains);
                Array.ForEach(starts, c => c.Call("Start"));
                var next = pending.Where(p => p.due <= end).OrderBy(p => p.due).FirstOrDefault();
                if (next.call == null)
                {
                    break;
                }
                pending.Remove(next);
                time = next.due;
                next.call();
            }
            time = end;
        }

        /// <summary>
        /// Unloads the scene: its objects are gone and their pending calls dropped.
        /// </summary>
        public static void Clear()
        {
            Object.live.Clear();
            starting.Clear();
            pending.Clear();
            time = 0f;
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Coroutine { }

    public class Sprite { }

    public class Texture { }

    public class Collider : Component { }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;

        public bool blocksRaycasts = true;
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction listeners;

        public void AddListener(UnityAction call) => this.listeners += call;

        public void Invoke() => this.listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

// Stand-in for the Unity engine, which no registry serves: only the members that the project calls.
// Unity's own frame loop is com.unity3d.player.UnityPlayer.Frame here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Does nothing in this stub; in Unity it keeps the object alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.live.Where(go => go.activeSelf).SelectMany(go => go.GetComponents<T>()).FirstOrDefault();
        }

        /// <summary>
        /// Only a null reference gives false here, while Unity also gives false for a destroyed
        /// object.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return (object)o != null;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            live.Add(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T));
            component.gameObject = this;
            components.Add(component);
            // Only Awake is sent here; Unity also calls Start before the component's first Update.
            component.Send("Awake");
            return component;
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            // Includes components on inactive children, unlike Unity's default, which skips them.
            return GetComponents<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        // Calls the named method, public or not, as Unity does with Awake, Update and SendMessage
        internal object Send(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method == null ? null : method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            // Only adds this transform to the new parent's list: the old parent keeps it, and null
            // throws, where Unity would detach it.
            set { value.children.Add(this); }
        }
    }

    public class MonoBehaviour : Component
    {
        private readonly List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();

        public void StartCoroutine(string methodName, object value = null)
        {
            Resume((IEnumerator)Send(methodName, value));
        }

        private void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                // Waits are counted on realtimeSinceStartup, whereas Unity's WaitForSeconds uses
                // scaled game time.
                routines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.realtimeSinceStartup + (wait == null ? 0f : wait.seconds)));
            }
        }

        internal void ResumeCoroutines()
        {
            foreach (KeyValuePair<IEnumerator, float> routine in routines.ToArray())
            {
                if (routine.Value <= Time.realtimeSinceStartup)
                {
                    routines.Remove(routine);
                    Resume(routine.Key);
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Vector2
    {
        public float x;

        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Touch
    {
        public Vector2 position;

        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Vector2[] touches = new Vector2[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            // Each touch reports Began on every frame that lists it, where Unity moves on to other
            // phases.
            return new Touch { position = touches[index], phase = TouchPhase.Began };
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values last only in memory for this process, whereas Unity stores them on the device.
        /// </summary>
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return ints.GetValueOrDefault(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }
}

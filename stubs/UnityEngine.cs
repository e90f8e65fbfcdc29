// Stand-in for the Unity engine: the members that src/ calls, plus a frame, touches and messages for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        static readonly List<GameObject> all = new List<GameObject>();
        readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
        public readonly Transform transform;

        public GameObject()
        {
            transform = new Transform(this);
            all.Add(this);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            // Only Awake is sent here. Unity also calls Start before the first Update, which this
            // stub never sends.
            T component = new T { gameObject = this };
            components.Add(component);
            component.Send("Awake");
            return component;
        }

        public static GameObject Find(string name) => all.FindLast(g => g.name == name);

        /// <summary>
        /// A method that no component has is skipped silently here, while Unity's SendMessage logs
        /// an error by default.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour component in components)
                component.Send(methodName, value);
        }

        public static void RunFrame()
        {
            foreach (GameObject g in all.ToArray())
                g.SendMessage("Update", null);
            MonoBehaviour.RunCoroutines();
        }
    }

    public class MonoBehaviour : Object
    {
        static readonly List<(IEnumerator routine, float due)> coroutines = new List<(IEnumerator, float)>();
        public GameObject gameObject { get; internal set; }

        internal void Send(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
        }

        public void StartCoroutine(IEnumerator routine) => Step(routine);

        static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((routine, Time.realtimeSinceStartup + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static void RunCoroutines()
        {
            foreach (var c in coroutines.FindAll(c => c.due <= Time.realtimeSinceStartup))
            {
                coroutines.Remove(c);
                Step(c.routine);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        public GameObject gameObject { get; }
        internal Transform(GameObject gameObject) { this.gameObject = gameObject; }
        /// <summary>
        /// Unlike Unity, the old parent keeps this transform as a child, and a null parent throws.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);
        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this process's memory, unlike Unity, which keeps them between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
    }

    public enum TouchPhase { Began, Moved }

    public struct Vector2
    {
        public float x, y;
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }
}

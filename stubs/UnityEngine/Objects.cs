// Stand-in for the Unity engine's scene objects (UnityEngine.Object, GameObject, Component,
// MonoBehaviour, Transform, RectTransform) and its engine loop, which the host drives through
// EngineLoop. Not Unity: only what the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        Quaternion _rotation = Quaternion.identity;
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>Like Unity, a rotation set here is normalised; an all-zero one becomes identity.</summary>
        public Quaternion rotation
        {
            get { return _rotation; }
            set
            {
                float m = Mathf.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w);
                _rotation = m < 1e-5f ? Quaternion.identity : new Quaternion(value.x / m, value.y / m, value.z / m, value.w / m);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }

    public class GameObject : Object
    {
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>A RectTransform replaces the object's Transform; a MonoBehaviour joins the engine loop.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            component.name = name;
            if (component is Transform t)
                transform = t;
            if (component is MonoBehaviour b)
                EngineLoop.Add(b);
            return component;
        }
    }

    /// <summary>
    /// The host's side of the engine: every new component's Awake, then every Start, then Update
    /// once a frame in creation order; Time advances 1/60 s a frame. Reset is never called.
    /// </summary>
    public static class EngineLoop
    {
        static readonly List<MonoBehaviour> running = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> added = new List<MonoBehaviour>();
        static readonly List<Action> nextFrame = new List<Action>();
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static void Add(MonoBehaviour behaviour)
        {
            added.Add(behaviour);
        }

        /// <summary>Runs an action at the start of the next frame, as a service's late callback.</summary>
        internal static void NextFrame(Action action)
        {
            nextFrame.Add(action);
        }

        /// <summary>Forgets every object and starts the clock again, before a scene is built.</summary>
        public static void NewScene()
        {
            running.Clear();
            added.Clear();
            nextFrame.Clear();
            Time.time = 0f;
            Input.Release();
        }

        public static void Step()
        {
            Action[] due = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action action in due)
                action();
            MonoBehaviour[] fresh = added.ToArray();
            added.Clear();
            foreach (MonoBehaviour b in fresh)
                Call(b, "Awake");
            foreach (MonoBehaviour b in fresh)
                Call(b, "Start");
            running.AddRange(fresh);
            foreach (MonoBehaviour b in running.ToArray())
                Call(b, "Update");
            Time.time += Time.deltaTime;
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
            for (int i = 0; i < frames; i++)
                Step();
        }

        public static void Pause(bool pause)
        {
            foreach (MonoBehaviour b in running.ToArray())
                Call(b, "OnApplicationPause", pause);
        }

        public static void Quit()
        {
            foreach (MonoBehaviour b in running.ToArray())
                Call(b, "OnApplicationQuit");
        }

        static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            Type[] types = Array.ConvertAll(args, a => a.GetType());
            MethodInfo m = behaviour.GetType().GetMethod(method, Any, null, types, null);
            if (m == null)
                return;
            try
            {
                m.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}

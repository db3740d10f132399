// Stand-in for the Unity engine: its own part, which the player program drives.
// It keeps the scene and its prefabs, the scene builders by name, and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene;
        public static bool quit;
        internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        internal static string loading;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();

        public static void Register(string name, Action build) => builders[name] = build;

        /// <summary>Destroys the whole scene, but for the objects kept by DontDestroyOnLoad, and runs the builder of that name.</summary>
        public static void Load(string name)
        {
            objects.RemoveAll(o => !kept.Contains(o));
            destroys.RemoveAll(d => !objects.Contains(Object.Owner(d.obj)));
            started.RemoveWhere(c => !objects.Contains(c.gameObject));
            scene = name;
            builders[name]();
        }

        /// <summary>An asset outside the scene, which Instantiate copies into it.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>
        /// One frame: Start, then the input and collision events, then Update, the pending Destroys and a pending
        /// scene load; a quit ends the run after the frame.
        /// </summary>
        public static void Frame(float length, KeyCode key = KeyCode.None, float horizontal = 0f, Action events = null)
        {
            Input.key = key;
            Input.horizontal = horizontal;
            Time.deltaTime = length * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.enabled && started.Add(behaviour)) Call(behaviour, "Start");
            }
            events?.Invoke();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.enabled && behaviour.gameObject.activeSelf && started.Contains(behaviour)) Call(behaviour, "Update");
            }
            foreach (var destroy in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(destroy);
                if (destroy.obj is Component component) component.gameObject.components.Remove(component);
                else objects.Remove((GameObject)destroy.obj);
            }
            if (loading != null) Load(loading);
            loading = null;
        }

        internal static void Enter(GameObject gameObject)
        {
            gameObject.inScene = true;
            objects.Add(gameObject);
            foreach (Component component in gameObject.components.ToList()) Call(component, "Awake");
        }

        internal static void Call(Component component, string method, object value = null)
        {
            MethodInfo info = component.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            info?.Invoke(component, info.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

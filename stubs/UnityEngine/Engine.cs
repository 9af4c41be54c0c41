// Stand-in for the Unity engine: the player loop that the example drives, time, input, screen and the rest of the engine's services.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>(), kept = new HashSet<GameObject>();
        internal static int frame, scene, pending = -1;

        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        public static void Load(string name) => Load(SceneManager.GetSceneByName(name).buildIndex);

        static void Load(int index)
        {
            scene = index;
            int first = objects.Count;
            scenes[index].build();
            foreach (var obj in objects.Skip(first).ToList())
                Wake(obj);
        }

        internal static void Wake(GameObject obj)
        {
            if (!obj.activeSelf)
                return;
            foreach (var c in obj.components.ToList())
            {
                Call(c, "Awake");
                Call(c, "OnEnable");
            }
        }

        public static void Frame()
        {
            frame++;
            // Time advances a fixed sixtieth of a second times timeScale each frame, unlike Unity,
            // where deltaTime is the measured frame time.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            var live = objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
            foreach (var c in live.Where(c => !c.started))
            {
                c.started = true;
                Call(c, "Start");
            }
            foreach (var c in live.Where(c => c.gameObject.activeSelf))
                Call(c, "Update");
            foreach (var c in coroutines.ToList())
                if (!c.done && c.frame < frame && Time.time >= c.resumeAt)
                    c.Step();
            foreach (var obj in destroyed)
                Remove(obj);
            destroyed.Clear();
            if (pending >= 0)
            {
                foreach (var obj in objects.Where(o => !kept.Contains(o)).ToList())
                    Remove(obj);
                int index = pending;
                pending = -1;
                Load(index);
            }
            coroutines.RemoveAll(c => c.done);
            Input.down.Clear();
        }

        static void Remove(GameObject obj)
        {
            objects.Remove(obj);
            foreach (var c in coroutines.Where(c => c.owner == obj))
                c.done = true;
        }

        static void Call(Component c, string method) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Application
    {
        public static bool isQuitting { get; private set; }

        /// <summary>
        /// Only sets a flag here, while a Unity player closes the application.
        /// </summary>
        public static void Quit() => isQuitting = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out var v) ? (float)v : defaultValue;
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) ? (int)v : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        /// <summary>
        /// Values are kept only in memory and Save does nothing, unlike Unity, which writes them to
        /// disk.
        /// </summary>
        public static void Save() { }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static void PressKey(KeyCode key) => down.Add(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, whereas Unity reports the actual screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public class Camera : Component
    {
        const float orthographicSize = 5f;

        /// <summary>
        /// Takes the first Camera on any listed object, with no MainCamera tag or enabled check,
        /// unlike Unity.
        /// </summary>
        public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            float aspect = (float)Screen.width / Screen.height;
            return transform.position + new Vector3((point.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                (point.y / Screen.height * 2 - 1) * orthographicSize, point.z);
        }
    }
}

// Stand-in for the Unity engine, not the engine: only the members that the game's scripts and the
// example host call, and a small host part (EngineHost) that runs frames, coroutines, messages
// and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (distance <= maxDistanceDelta) return target;
            float k = maxDistanceDelta / distance;
            return new Vector3(current.x + dx * k, current.y + dy * k, current.z + dz * k);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class Transform : Component
    {
        public Vector3 position, eulerAngles;
        public void Rotate(float x, float y, float z) => eulerAngles = new Vector3((eulerAngles.x + x) % 360, (eulerAngles.y + y) % 360, (eulerAngles.z + z) % 360);
    }

    public class Collider : Component { }
    public class Animator : Behaviour { }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class GameObject
    {
        public string name, tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineHost.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        /// <summary>Deactivating an object stops its behaviours' coroutines, as in the engine.</summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value) foreach (var b in GetComponents<MonoBehaviour>()) b.routines.Clear();
        }

        /// <summary>Calls methodName on every script of an active object, private ones too.</summary>
        public void SendMessage(string methodName, object value)
        {
            // Unity's SendMessage with default options logs an error when no script has the
            // method; this stub silently does nothing.
            if (activeSelf) foreach (var b in GetComponents<MonoBehaviour>()) b.Call(methodName, value);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal class Routine { public string name; public IEnumerator body; public double until; }
        internal readonly List<Routine> routines = new List<Routine>();
        internal bool started;

        internal object Call(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }

        /// <summary>Runs the named method at once up to its first yield.</summary>
        public void StartCoroutine(string methodName)
        {
            var routine = new Routine { name = methodName, body = (IEnumerator)Call(methodName) };
            routines.Add(routine);
            Step(routine);
        }

        public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.name == methodName);

        internal void Step(Routine routine)
        {
            if (!routine.body.MoveNext()) routines.Remove(routine);
            else routine.until = EngineHost.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    public static class Application
    {
        public static int loadedLevel;
        /// <summary>
        /// Loads at once, running the new scene's Start calls before returning; Unity finishes a
        /// level load only after the current frame, not inside the call.
        /// </summary>
        public static void LoadLevel(int index) => EngineHost.Load(index);
        /// <summary>
        /// Only logs the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => EngineHost.log.Add("opened " + url);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only and logged on each SetInt; Unity's PlayerPrefs persist between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            EngineHost.log.Add($"saved {key} = {value}");
        }

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void DeleteAll() => ints.Clear();
    }

    public static class AudioListener { public static bool pause; }
    public static class Screen { public static int sleepTimeout; }
    public static class SleepTimeout { public const int NeverSleep = -1; }

    /// <summary>
    /// The host's part of the stand-in: the loaded scene's objects, scene loads through the host's
    /// build, the frame step, and a log of the pages opened, prefs saved and ads asked for.
    /// </summary>
    public static class EngineHost
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> log = new List<string>();
        public static Action<int> build;
        internal static double time;

        /// <summary>
        /// Ends the current scene's objects (out of objects, their updates and coroutines no longer
        /// run), builds scene index and starts its scripts.
        /// </summary>
        public static void Load(int index)
        {
            objects.Clear();
            Application.loadedLevel = index;
            build?.Invoke(index);
            StartScripts();
        }

        /// <summary>One frame of realSeconds: Start where due, every Update, then the coroutines whose wait has passed.</summary>
        public static void Frame(float realSeconds)
        {
            Time.deltaTime = realSeconds * Time.timeScale;
            time += Time.deltaTime;
            StartScripts();
            foreach (var b in Scripts()) if (b.started && Runs(b)) b.Call("Update");
            foreach (var b in Scripts())
                foreach (var r in b.routines.ToArray())
                    if (Runs(b) && b.routines.Contains(r) && time >= r.until) b.Step(r);
        }

        static void StartScripts()
        {
            foreach (var b in Scripts())
                if (!b.started && Runs(b)) { b.started = true; b.Call("Start"); }
        }

        static MonoBehaviour[] Scripts() => objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
        static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeSelf && objects.Contains(b.gameObject);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

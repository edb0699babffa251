// A plain stand-in for the Unity engine (namespace UnityEngine), which can't run here. It holds
// only what the scripts call, and a frame loop (Host) that runs them as Unity does. Outside effects
// (levels loaded, addresses opened, quit, sounds, Android calls) are printed and kept in Host.Effects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object FindObjectOfType(Type type) =>
            Host.LiveComponents.FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf = true;

        /// <summary>
        /// Unlike Unity, where every new GameObject comes with a Transform, this stub adds no
        /// component at all; it only names the object and lists it in Host.Objects.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            Host.Objects.Add(this);
        }

        /// <summary>
        /// Unlike Unity, which runs Awake and OnEnable on a behaviour added to an active object,
        /// this stub calls neither; Start first runs in the next Host.Frame.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.name = name;
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Only the flag changes; Unity would also run OnEnable or OnDisable on the object's
        /// behaviours, and there activeSelf is read-only.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        // The stand-in keeps no hierarchy, so the children are looked for on the object itself.
        public T GetComponentInChildren<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Returns nothing, where Unity's StartCoroutine returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.Start(this, routine);

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Host.Invoke(this, methodName));

        public void StopAllCoroutines() => Host.routines.RemoveAll(r => r.owner == this);
    }

    public class RectTransform : Component { public Vector3 anchoredPosition3D; }
    public class GUIText : Component { public string text; }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Host.Effect($"AudioSource.PlayOneShot({clip?.name})");
    }

    public static class AudioListener { public static bool pause; }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame { }

    public static class Time { public static float deltaTime { get; internal set; } }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
    }

    public static class Application
    {
        public static int loadedLevel;
        /// <summary>
        /// Only printed and recorded; unlike Unity, no scene is loaded and loadedLevel does not
        /// change.
        /// </summary>
        public static void LoadLevel(int index) => Host.Effect($"Application.LoadLevel({index})");
        public static void LoadLevel(string name) => Host.Effect($"Application.LoadLevel(\"{name}\")");
        public static void OpenURL(string url) => Host.Effect($"Application.OpenURL(\"{url}\")");
        /// <summary>
        /// Only printed and recorded; Unity would close the player.
        /// </summary>
        public static void Quit() => Host.Effect("Application.Quit()");
    }

    public static class Resources
    {
        // The file Resources/<path>.* beside the running program, as an object of that type named after it.
        public static Object Load(string path, Type type)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var name = Path.GetFileName(path);
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, name + ".*").Length == 0)
                return null;
            var found = (Object)Activator.CreateInstance(type);
            found.name = name;
            return found;
        }
    }

    // The device's Java side: each call is printed with its arguments. A static string field reads as
    // its qualified name, and a call that returns an object returns one named after the call.
    public class AndroidJavaObject
    {
        readonly string name;
        public AndroidJavaObject(string className) => name = className;

        public void Call(string method, params object[] args) => Result<object>(method, args);
        public T Call<T>(string method, params object[] args) => Result<T>(method, args);
        public T CallStatic<T>(string method, params object[] args) => Result<T>(method, args);
        public T GetStatic<T>(string field) => Result<T>(field, null);

        T Result<T>(string member, object[] args)
        {
            var call = $"{name}.{member}";
            if (args != null)
            {
                call += "(" + string.Join(", ", args.Select(a => a is string s ? $"\"{s}\"" : $"{a}")) + ")";
                Host.Effect(call);
            }
            return typeof(T) == typeof(string) ? (T)(object)call : (T)(object)new AndroidJavaObject(call);
        }

        public override string ToString() => name;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    // The frame loop that Unity runs; the example and the tests call Frame and Reset.
    public static class Host
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly List<string> Effects = new List<string>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static int frame;

        // The components on active GameObjects, in the scene's order.
        internal static IEnumerable<Component> LiveComponents => Objects.Where(o => o.activeSelf).SelectMany(o => o.components);

        public static void Effect(string line)
        {
            Effects.Add(line);
            Console.WriteLine(line);
        }

        // Runs one frame of the given length: Start on new behaviours, Update on active ones, the
        // coroutines whose wait is over, the tweens, then the coroutines waiting for the end of the frame.
        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            var live = LiveComponents.OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                Invoke(behaviour, "Start");
            }
            foreach (var behaviour in live)
                Invoke(behaviour, "Update");
            foreach (var routine in routines.ToList())
                if (routines.Contains(routine) && routine.frame < frame && !(routine.wait is WaitForEndOfFrame) && (routine.left -= deltaTime) <= 1e-4f)
                    Resume(routine);
            LeanTween.Advance(deltaTime);
            foreach (var routine in routines.ToList())
                if (routines.Contains(routine) && routine.wait is WaitForEndOfFrame)
                    Resume(routine);
        }

        public static void Reset()
        {
            Objects.Clear();
            Effects.Clear();
            routines.Clear();
            LeanTween.tweens.Clear();
            PlayerPrefs.values.Clear();
            AudioListener.pause = false;
            Advertisements.Advertisement.ready = false;
            Heyzap.HZInterstitialAd.available = false;
            Admob.asked = false;
        }

        internal static object Invoke(object target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);

        internal static void Start(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.wait = routine.body.Current;
            routine.left = (routine.wait as WaitForSeconds)?.seconds ?? 0;
            routine.frame = frame;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public float left;
            public int frame;
        }
    }
}

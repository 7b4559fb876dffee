// Stand-in for the Unity engine and the Android phone it runs on: only the members that the game's
// scripts call, under Unity's own names. StandIn.Host runs the frames; nothing here draws or plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Only a null check here; in Unity a destroyed object also converts to false.
        /// </summary>
        public static implicit operator bool(Object exists) => exists != null;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        /// <summary>
        /// Objects have no parents here, so this is the object's own flag; in Unity every parent
        /// must be active too.
        /// </summary>
        public bool activeInHierarchy => active;
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.time + time));

        // The first step runs at once, the rest one a frame.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Host.coroutines.Add(routine);
            return new Coroutine();
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }
        public Vector3 eulerAngles => rotation.eulerAngles;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };

        static float Wrap(float degrees) => (degrees % 360 + 360) % 360;

        // Turns v about z, then x, then y, the order in which Unity applies Euler angles.
        public static Vector3 operator *(Quaternion rotation, Vector3 v)
        {
            Vector3 e = rotation.eulerAngles * (float)(Math.PI / 180);
            float x = v.x * MathF.Cos(e.z) - v.y * MathF.Sin(e.z), y = v.x * MathF.Sin(e.z) + v.y * MathF.Cos(e.z);
            float z = y * MathF.Sin(e.x) + v.z * MathF.Cos(e.x);
            y = y * MathF.Cos(e.x) - v.z * MathF.Sin(e.x);
            return new Vector3(x * MathF.Cos(e.y) + z * MathF.Sin(e.y), y, z * MathF.Cos(e.y) - x * MathF.Sin(e.y));
        }
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory for one run only, unlike Unity, which keeps PlayerPrefs on the
        /// device between runs.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out var value) && value is int number ? number : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var value) && value is float number ? number : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public class AudioClip : Object { }

    // There is no sound device here: volumes are kept, clips are not played.
    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    // No animation runs here.
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value) { }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Only prints the index; Unity switches the quality settings.
        /// </summary>
        public static void SetQualityLevel(int index) => Console.WriteLine("quality level " + index);
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    // There is no browser or phone here: opening a URL and quitting are written out.
    public static class Application
    {
        internal static bool quit;

        public static NetworkReachability internetReachability { get; internal set; }
        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);

        public static void Quit()
        {
            quit = true;
            Console.WriteLine("quit");
        }
    }

    public class AsyncOperation
    {
        internal int sceneBuildIndex;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    // The phone: answers the package manager's calls from the host's list of installed packages.
    public class AndroidJavaObject
    {
        internal static readonly List<string> installed = new List<string>();
        readonly object value;

        internal AndroidJavaObject(object value)
        {
            this.value = value;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            var packages = value as List<string>;
            // Only these four calls are answered, and the package manager is made up, unlike
            // Unity, which calls into Java.
            object result = methodName switch
            {
                "getPackageManager" => new AndroidJavaObject(methodName),
                "getInstalledPackages" => new AndroidJavaObject(new List<string>(installed)),
                "size" => packages.Count,
                "get" => new AndroidJavaObject(packages[(int)args[0]]),
                _ => throw new NotSupportedException(methodName),
            };
            return (T)result;
        }

        public T Get<T>(string fieldName) => fieldName == "packageName" ? (T)value : throw new NotSupportedException(fieldName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(fieldName);
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Button : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Slider : MonoBehaviour
    {
        public float value { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Host.loading = new AsyncOperation { sceneBuildIndex = sceneBuildIndex };
    }
}

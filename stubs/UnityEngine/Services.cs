// Stand-in for Unity's engine: logging, scenes, prefs, resources, Android's Java bridge, and plain
// holders for rendering, UI and sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Writes to standard output with an "Error: " prefix, where Unity adds an error entry to
        /// its console log.
        /// </summary>
        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// Only logs the address, where Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory and limited to ints, so values are lost with the process, unlike Unity,
        /// which saves them on the device.
        /// </summary>
        static readonly Dictionary<string, int> Values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();
    }

    public static class Resources
    {
        public static Object Load(string path) => Load<Object>(path);
        public static T Load<T>(string path) where T : Object => Frames.Assets.OfType<T>().FirstOrDefault(a => a.name == path);
    }

    /// <summary>
    /// Logs each call with its arguments; a Java object shows the calls made on it.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly string ClassName;
        readonly List<string> Calls = new List<string>();

        /// <summary>
        /// The arguments are ignored and no Java object is created, unlike Unity, which builds one
        /// through JNI.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            ClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            Debug.Log(ClassName + "." + Calls.Last());
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Result<T>(ClassName + "." + methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            string call = ClassName + "." + methodName + "(" + string.Join(", ", args) + ")";
            Debug.Log(call);
            return Result<T>(call);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Result<T>(ClassName + "." + fieldName);
        }

        static T Result<T>(string name)
        {
            return (T)(typeof(T) == typeof(string) ? name : (object)new AndroidJavaObject(name));
        }

        public override string ToString() => Calls.Count == 0 ? ClassName : ClassName + "{" + string.Join(", ", Calls) + "}";
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }

    public class Camera : Behaviour
    {
        public static Camera main => Frames.Live<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");
    }

    public class LineRenderer : Behaviour
    {
        readonly Vector3[] Positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => Positions[index] = position;
        public Vector3 GetPosition(int index) => Positions[index];
    }

    /// <summary>
    /// A trigger reads back as a true bool.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> Parameters = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => Parameters[name] = value ? 1 : 0;
        public void SetFloat(string name, float value) => Parameters[name] = value;
        public void SetTrigger(string name) => Parameters[name] = 1;
        public bool GetBool(string name) => GetFloat(name) != 0;
        public float GetFloat(string name) => Parameters.TryGetValue(name, out float value) ? value : 0;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Each play logs one line naming the clip; a muted source logs nothing.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;

        public void Play()
        {
            if (!mute)
                Debug.Log("Sound " + clip.name + (loop ? " (loop)" : ""));
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute)
                Debug.Log("Sound " + clip.name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Destroys every object that DontDestroyOnLoad does not keep, then builds the scene anew.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            // The whole scene is replaced within this call, whereas Unity completes a scene load
            // in the following frame.
            foreach (GameObject g in Frames.Objects.Where(g => !g.Kept && g.transform.parent == null).ToArray())
                Object.DestroyImmediate(g);
            Application.loadedLevelName = sceneName;
            Frames.Scenes[sceneName]();
        }
    }
}

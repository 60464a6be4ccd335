// Stand-in for the Unity engine (not the engine): input, saved preferences, the application,
// the log, Resources read from a folder beside the build, and the phone's Java side, which is a
// device and is not rebuilt: each call is printed and answers nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27 }

    public enum DeviceOrientation { Unknown }

    public struct Touch
    {
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static Vector3 mousePosition;
        public static Vector3 acceleration;
        public static DeviceOrientation deviceOrientation;
        public static Touch[] touches = new Touch[0];
        public static bool multiTouchEnabled = true;

        public static int touchCount => touches.Length;

        /// <summary>Stand-in-only: the key is down during the next frame.</summary>
        public static void PressKey(KeyCode key) => pressed.Add(key);

        public static bool GetKey(KeyCode key) => pressed.Contains(key);
        /// <summary>
        /// GetKeyDown answers the same as GetKey here; in Unity it is true only in the frame the
        /// key goes down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        /// <summary>
        /// Key releases and mouse buttons always read false here, whatever is pressed.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static Touch GetTouch(int index) => touches[index];
    }

    /// <summary>Kept in PlayerPrefs.txt in persistentDataPath, so the values last between runs.</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Read()
            => File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

        public static float GetFloat(string key)
            => Read().TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;

        public static void SetFloat(string key, float value)
        {
            Dictionary<string, string> all = Read();
            all[key] = value.ToString(CultureInfo.InvariantCulture);
            File.WriteAllLines(FilePath, all.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "runner-game");

        /// <summary>The setter is stand-in-only: the tests point it at a temporary folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(path);
                return path;
            }
            set => path = value;
        }

        /// <summary>Stand-in-only: set by Quit, for the host to end.</summary>
        public static bool quitting { get; internal set; }

        /// <summary>
        /// Only logs the address here; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitting = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }

        public override string ToString() => text;
    }

    public class ResourceRequest
    {
        /// <summary>
        /// The request is done at once here, while Unity's LoadAsync may finish frames later.
        /// </summary>
        public bool isDone => true;
        public Object asset { get; internal set; }
    }

    /// <summary>Reads Resources/name.* beside the build.</summary>
    public static class Resources
    {
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
            // Only a TextAsset is loaded here; for any other T the asset is null even when the
            // file exists.
            return new ResourceRequest { asset = file != null && typeof(T) == typeof(TextAsset) ? new TextAsset(File.ReadAllText(file)) { name = path } : null };
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string javaName;

        public AndroidJavaObject(string className)
        {
            javaName = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("[Android] " + javaName + ".GetStatic " + fieldName);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default;
        }

        public void Call(string methodName, params object[] args)
            => Debug.Log("[Android] " + javaName + "." + methodName + "(" + string.Join(", ", args) + ")");

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

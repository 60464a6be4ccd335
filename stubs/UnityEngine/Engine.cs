// Stand-in for the Unity engine (not the engine): the frame loop, the life cycle calls, scene loads
// and time. Engine is stand-in-only: the host runs the frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frameCount;
        static float fixedTime;

        /// <summary>Scene names by build index.</summary>
        public static string[] buildList = new string[0];

        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed).ToArray();

        /// <summary>Every live object, inactive ones too, for the host.</summary>
        public static IEnumerable<GameObject> Objects => Live();

        /// <summary>One frame of the given length, in the order design.md gives.</summary>
        public static void Frame(float seconds)
        {
            frameCount++;
            float scaled = seconds * Time.timeScale;
            Time.unscaledTime += seconds;
            RunStarts();
            fixedTime += scaled;
            // Catch-up fixed steps have no upper bound in this stub, unlike Unity, which limits
            // them through Time.maximumDeltaTime.
            while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Call("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = scaled;
            RunStarts();
            Call("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == null || c.done)
                {
                    coroutines.Remove(c);
                }
                else if (c.frame != frameCount && (c.wait -= scaled) <= 1e-5f)
                {
                    c.Step();
                }
            }
            // Animators here get the unscaled frame length, while Unity's Animator in its default
            // Normal update mode follows Time.timeScale.
            Animator.Run(seconds);
            Call("LateUpdate");
            foreach (Object o in destroyQueue.ToArray())
            {
                Remove(o);
            }
            destroyQueue.Clear();
            SceneManager.Apply();
            Input.pressed.Clear();
        }

        /// <summary>Destroys every object at once and clears the engine's state, for a new start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in Live())
            {
                Remove(g);
            }
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            Animator.events.Clear();
            Input.pressed.Clear();
            SceneManager.pending = null;
            Time.timeScale = 1;
            fixedTime = 0;
            Application.quitting = false;
        }

        internal static void Remove(Object o)
        {
            o.destroyed = true;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray())
                {
                    Remove(child.gameObject);
                }
                g.transform.parent?.children.Remove(g.transform);
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour && !c.awoken)
            {
                c.awoken = true;
                FillNulls(c, 0);
                Invoke(c, "Awake", null);
            }
        }

        /// <summary>Awake for what has just become active, then the clips that play on activation.</summary>
        internal static void Activated(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Awake(c);
                (c as Animator)?.Schedule(null);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activated(child.gameObject);
                }
            }
        }

        /// <summary>As scene loading leaves none of them null: empty arrays, lists, strings and serializable classes.</summary>
        static void FillNulls(object o, int depth)
        {
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = f.FieldType;
                if (f.GetValue(o) != null || depth > 5)
                {
                    continue;
                }
                if (t == typeof(string))
                {
                    f.SetValue(o, "");
                }
                else if (t.IsArray)
                {
                    f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                }
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(o, Activator.CreateInstance(t));
                }
                else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t))
                {
                    object v = Activator.CreateInstance(t);
                    FillNulls(v, depth + 1);
                    f.SetValue(o, v);
                }
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Invoke(b, "Start", null);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
            => Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.awoken && b.enabled).ToArray();

        static void Call(string method)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && !b.destroyed && b.gameObject.activeInHierarchy && b.enabled)
                {
                    Invoke(b, method, null);
                }
            }
        }

        /// <summary>Calls a method of that name, private too, with the argument if it takes one.</summary>
        internal static void Invoke(object target, string method, object arg)
        {
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != method || ps.Length > 1 || (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)))
                {
                    continue;
                }
                try
                {
                    object result = m.Invoke(target, ps.Length == 1 ? new[] { arg } : null);
                    if (result is IEnumerator routine && target is MonoBehaviour b)
                    {
                        b.StartCoroutine(routine);
                    }
                }
                catch (TargetInvocationException e)
                {
                    Debug.Log(e.InnerException);
                }
                return;
            }
        }
    }

    /// <summary>
    /// This stub has only these four fields; Unity's Time also has time, frameCount,
    /// maximumDeltaTime and others.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float unscaledTime;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// This stub's Scene carries only a name and a build index; Unity's Scene also has path,
    /// isLoaded, rootCount and more.
    /// </summary>
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>
    /// Only Single exists in this stub; Unity also has Additive.
    /// </summary>
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        internal static int? pending;
        static Scene active = new Scene { name = "", buildIndex = -1 };

        /// <summary>Raised after a load, where the host lays the scene out.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(Engine.buildList, sceneName));

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.buildList.Length)
            {
                Debug.Log("Scene " + sceneBuildIndex + " is not in the build list");
                return;
            }
            pending = sceneBuildIndex;
        }

        /// <summary>At the end of a frame: every object not kept goes, then the new scene is laid out.</summary>
        internal static void Apply()
        {
            if (pending == null)
            {
                return;
            }
            int index = pending.Value;
            pending = null;
            foreach (GameObject g in Engine.Live().Where(g => g.transform.parent == null && !g.kept))
            {
                Engine.Remove(g);
            }
            active = new Scene { name = Engine.buildList[index], buildIndex = index };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}

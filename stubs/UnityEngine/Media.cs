// Stand-in for the Unity engine (not the engine): animator parameters and animation events, audio
// sources that only keep their state, and blank sprites, clips and cameras; nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal class Clip
        {
            public string trigger, message;
            public float seconds;
            public Animator animator;
        }

        internal static readonly List<Clip> events = new List<Clip>();
        readonly List<Clip> clips = new List<Clip>();

        /// <summary>Stand-in-only: the parameters and triggers that are set, for the host to show.</summary>
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetTrigger(string name)
        {
            values[name] = true;
            Schedule(name);
        }

        public void ResetTrigger(string name) => values.Remove(name);
        public void SetBool(string name, bool value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out object v) ? (float)v : 0;

        /// <summary>
        /// Stand-in-only: the clip that a trigger starts (null: the clip that plays on activation) sends
        /// message to this object after that many seconds of unscaled time.
        /// </summary>
        public void AddEvent(string trigger, float seconds, string message)
            => clips.Add(new Clip { trigger = trigger, seconds = seconds, message = message, animator = this });

        internal void Schedule(string trigger)
            => events.AddRange(clips.Where(c => c.trigger == trigger).Select(c => new Clip { seconds = c.seconds, message = c.message, animator = this }));

        internal static void Run(float seconds)
        {
            foreach (Clip e in events.ToArray())
            {
                if ((e.seconds -= seconds) <= 1e-5f)
                {
                    events.Remove(e);
                    if (e.animator != null && e.animator.gameObject.activeInHierarchy)
                    {
                        e.animator.gameObject.SendMessage(e.message);
                    }
                }
            }
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startedAt;

        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;

        /// <summary>From Play until Stop, or, without loop, until the clip's length has passed.</summary>
        public bool isPlaying => playing && (loop || Time.unscaledTime - startedAt < (clip == null ? 0 : clip.length));

        public void Play()
        {
            playing = true;
            startedAt = Time.unscaledTime;
        }

        public void Stop() => playing = false;
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;

        public Bounds bounds => new Bounds(transform.position, transform.localScale);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
            => Engine.Live().Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>For an orthographic camera of aspect 16:9.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x * 2 - 1) * orthographicSize * 16 / 9, c.y + (p.y * 2 - 1) * orthographicSize, c.z + p.z);
        }
    }
}

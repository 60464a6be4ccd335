// Stand-in for the Unity engine (not the engine): the UI components that the scripts use, as
// plain state; the host does the taps.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public bool supportRichText;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();

            public void AddListener(Action call) => calls.Add(call);
            /// <summary>As in Unity, an exception in a listener is logged and the game goes on.</summary>
            public void Invoke()
            {
                foreach (Action call in calls)
                {
                    try
                    {
                        call();
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e);
                    }
                }
            }
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static EventSystem last;

        /// <summary>As in Unity, a disabled or destroyed system is not current.</summary>
        public static EventSystem current { get => last && last.enabled ? last : null; set => last = value; }

        void Awake()
        {
            current = this;
        }
    }
}

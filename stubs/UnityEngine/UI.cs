// A plain stand-in for the Unity engine: the UI components and events. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Derives straight from Component here; Unity's Image, Text and Button are MonoBehaviours.
    /// </summary>
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, Canvas): plain components holding
// what the game's scripts set; the host draws them as text and turns taps into their events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            this.listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in this.listeners)
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);

        public bool raycastTarget = true;
    }

    public class MaskableGraphic : Graphic
    {
    }

    public sealed class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public sealed class Text : MaskableGraphic
    {
        public string text = "";
    }

    public sealed class Outline : Behaviour
    {
        public Color effectColor;
    }

    public sealed class Button : Behaviour
    {
        public bool interactable = true;

        public UnityEvent onClick = new UnityEvent();
    }
}

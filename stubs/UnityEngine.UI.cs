// Stand-in for Unity's UI components (UnityEngine.UI, UnityEngine.Events): texts, images, buttons
// and scroll views as plain records of what was set; a button's onClick holds the listeners that
// a scene wires to it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToList()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
            /// <summary>The same listeners, those bound to an object of a copied tree bound to its copy.</summary>
            internal ButtonClickedEvent CopyFor(Dictionary<Object, Object> map)
            {
                ButtonClickedEvent e = new ButtonClickedEvent();
                foreach (UnityAction call in calls)
                {
                    Object target = call.Target as Object;
                    e.AddListener(!ReferenceEquals(target, null) && map.ContainsKey(target)
                        ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), map[target], call.Method)
                        : call);
                }
                return e;
            }
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Scrollbar : Behaviour
    {
        public float value;
    }

    public class ScrollRect : Behaviour
    {
        public Scrollbar verticalScrollbar;
    }
}

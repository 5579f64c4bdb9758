// Stand-in for the Unity engine's UI and event system (not the engine itself): labels and images
// keep what is set on them; the host sends pointer events to an object's EventTrigger entries.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(0.2f, 0.2f, 0.2f, 1);
        public int fontSize = 14;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerDown, PointerUp, PointerClick }

    public class BaseEventData { }

    public class EventTrigger : Behaviour
    {
        public class TriggerEvent
        {
            readonly List<Action<BaseEventData>> listeners = new List<Action<BaseEventData>>();

            public void AddListener(Action<BaseEventData> call) { listeners.Add(call); }

            internal void Invoke(BaseEventData data)
            {
                foreach (Action<BaseEventData> call in listeners.ToArray())
                    call(data);
            }
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        internal override Component CloneComponent()
        {
            EventTrigger copy = (EventTrigger)base.CloneComponent();
            copy.triggers = new List<Entry>(triggers);
            return copy;
        }

        /// <summary>Host side: a pointer event on that object, as a touch or click would send it.</summary>
        public static void Send(GameObject target, EventTriggerType type)
        {
            if (!target.activeInHierarchy)
                return;
            foreach (EventTrigger trigger in target.GetComponent<Transform>().GetComponents<EventTrigger>())
                foreach (Entry entry in trigger.triggers.ToArray())
                    if (entry.eventID == type)
                        entry.callback.Invoke(new BaseEventData());
        }
    }
}

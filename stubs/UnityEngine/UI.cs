// Stand-in for the Unity engine (not Unity's code): the UI components, the event system and
// events, as plain behaviours with only the members the game calls.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public bool resizeTextForBestFit;
    }

    public class Button : Behaviour { }

    public class Slider : Behaviour
    {
        public float minValue = 0f;
        public float maxValue = 1f;
        private float ownValue;
        public float value { get { return ownValue; } set { ownValue = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }

    public enum EventTriggerType { PointerDown, PointerUp, Drag }

    /// <summary>What the pointer event carries: the selected object at the time of the event.</summary>
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
        public GameObject selectedObject { get { return Player.selectedObject; } }
    }

    public class EventTrigger : Behaviour
    {
        public List<Entry> delegates;

        public class TriggerEvent : Events.UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }
    }
}

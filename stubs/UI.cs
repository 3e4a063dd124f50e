// Stand-in for Unity's UI (UnityEngine.UI) and its events (UnityEngine.Events): buttons, images,
// sliders, scroll views and texts hold their values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    /// <summary>
    /// This ScrollRect has an empty body and never moves its content, unlike Unity's, which scrolls
    /// it on drag.
    /// </summary>
    public class ScrollRect : Behaviour { }

    public class Slider : Behaviour
    {
        float current;
        public float minValue, maxValue = 1;
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

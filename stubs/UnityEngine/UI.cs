// Stand-in for the Unity engine: the UI components, UnityEvents and pointer interfaces the scripts
// use; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);

        internal override string State => $"Image alpha {color.a:0.00}";
    }

    public class Slider : MonoBehaviour
    {
        float _normalizedValue;

        public float normalizedValue
        {
            get => _normalizedValue;
            set => _normalizedValue = Mathf.Clamp01(value);
        }

        internal override string State => $"Slider {normalizedValue:0.00}";
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { _calls.Add(call); }

        /// <summary>
        /// Calls only listeners added with AddListener; Unity's UnityEvent also calls persistent
        /// listeners set in the Inspector.
        /// </summary>
        public void Invoke() { _calls.ToList().ForEach(call => call()); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _calls.Add(call); }

        public void Invoke(T0 arg0) { _calls.ToList().ForEach(call => call(arg0)); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

/*
 * Links a FloatGameEvent asset to a UnityEvent: while this component is enabled, it is in the
 * event's listener list, and each raised value goes to Response.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GameEvents
{
    public class FloatGameEventListener : MonoBehaviour
    {
        [Tooltip("Event we register to")]
        public FloatGameEvent Event;

        [Tooltip("What do we do with the value when this event is raised")]
        public UnityEvent<float> Response;

        private void OnEnable()
        {
            Event.RegisterListener(this);
        }

        private void OnDisable()
        {
            Event.UnregisterListener(this);
        }

        public void OnEventRaised(float value)
        {
            Response.Invoke(value);
        }
    }
}

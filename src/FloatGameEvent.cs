/*
 * Keeps a list of FloatGameEventListener components and, on Raise, logs the value and passes it to
 * each of them, last registered first. Listeners put themselves in and take themselves out through
 * RegisterListener and UnregisterListener.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameEvents
{
    /// <summary>
    /// A GameEvent that carries a float to its listeners.
    /// </summary>
    [CreateAssetMenu]
    public class FloatGameEvent : ScriptableObject
    {
        List<FloatGameEventListener> _listeners = new List<FloatGameEventListener>();

        public void Raise(float value)
        {
            Debug.Log(this.name + " has been raised with " + value + ".", this);

            // The loop runs backwards so that a listener that unregisters itself during its
            // response removes only entries that were already called, and no listener is skipped.
            for (int i = _listeners.Count - 1; i >= 0; i--)
                _listeners[i].OnEventRaised(value);
        }

        public void RegisterListener(FloatGameEventListener listener)
        {
            _listeners.Add(listener);
        }

        public void UnregisterListener(FloatGameEventListener listener)
        {
            _listeners.Remove(listener);
        }
    }
}

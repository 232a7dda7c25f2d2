/*
 * ScriptableObject event channel: listeners register and unregister themselves, and Raise logs the
 * event then calls OnEventRaised on every registered listener, newest first.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class GameEvent : ScriptableObject
{
    List<GameEventListener> _listeners = new List<GameEventListener>();

    public void Raise()
    {
        Debug.Log(this.name + " has been raised.", this);

        //go backwards so that you can have listeners destroying themselves
        for (int i = _listeners.Count -1; i >= 0; i--)
            _listeners[i].OnEventRaised();
    }

    public void RegisterListener(GameEventListener listener)
    {
        _listeners.Add(listener);
    }

    /// <summary>
    /// Removes only the first matching entry, so a listener added twice stays registered once.
    /// </summary>
    public void UnregisterListener(GameEventListener listener)
    {
        _listeners.Remove(listener);
    }
}

/*
 * Bridges a GameEvent asset to scene behaviour: the component is registered with Event only while
 * enabled, and each Raise runs the Response set up in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameEventListener : MonoBehaviour
{
    [Tooltip("Event we register to")]
    public GameEvent Event;

    [Tooltip("What do we do when this event is raised")]
    public UnityEvent Response;

    private void OnEnable()
    {
        Event.RegisterListener(this);
    }

    private void OnDisable()
    {
        Event.UnregisterListener(this);
    }

    public void OnEventRaised()
    {
        Debug.Log(this.name + " listens to : " + Event.name, this);
        Response.Invoke();
    }
}

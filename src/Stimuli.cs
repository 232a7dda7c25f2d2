using UnityEngine;

/// <summary>
/// Something outside that raises anxiety while the player is inside its trigger.
/// </summary>
public class Stimuli : MonoBehaviour
{
    public float Anxiety;

    public GameEvents.FloatGameEvent AnxietyEvent;

    protected Collider2D _collider;

    protected PlayerController player;

    protected virtual void Start()
    {
        _collider = GetComponent<Collider2D>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            player = collision.GetComponent<PlayerController>();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            player = null;
        }
    }
}

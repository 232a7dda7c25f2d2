/*
 * Door trigger: when a Player-tagged collider enters, it moves the player to Destination, flips
 * PlayerController.IsOutside, plays a half-second black cut with a one-second fade, and raises
 * TotalRelax.
 */
using UnityEngine;

public class HomeSwitch : MonoBehaviour
{
    public Transform Destination;

    public Transform Player;

    public GameEvents.FloatGameEvent TotalRelax;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag== "Player")
        {
            Player.position = Destination.position;

            PlayerController.Instance.IsOutside = !PlayerController.Instance.IsOutside;

            StartCoroutine(OverlayCanvasController.Instance.CutToBlack(0.5f,1f)); 

            // This is read after the toggle, so false means the player has just gone inside.
            if (!PlayerController.Instance.IsOutside)
            {
                TotalRelax.Raise(-MentalHealth.MaxValue);
            }
            else
            {
                TotalRelax.Raise(1f);
            }
        }
    }
}

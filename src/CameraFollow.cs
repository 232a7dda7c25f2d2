/*
 * Snaps the camera to the player at start, then each physics step eases it toward the player
 * outdoors or jumps it to HouseInterior indoors.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform Player;

    public Transform HouseInterior;

    Vector2 velocity;

    RaycastHit2D hit;

    

    [Range(.1f, 1f)]
    public float Smooth;
    // Start is called before the first frame update
    void Start()
    {
        transform.position = Player.transform.position;
        Debug.Log(transform.position);
    }
   

    private void FixedUpdate()
    {
        if (PlayerController.Instance.IsOutside){
            // SmoothDamp carries its running speed in velocity between calls; Smooth is about the
            // seconds it takes to catch up.
            transform.position = Vector2.SmoothDamp(transform.position, Player.position, ref velocity, Smooth);
        }else{
            
            transform.position = HouseInterior.position;
        }
        
    }
}

/*
 * Makes an NPC wander at random: Update alternates between a waiting phase that stops the body and
 * a walking phase that drives the Rigidbody2D in one of eight directions, each phase lasting a
 * random whole number of seconds. Bumping into the player freezes the body until the collision
 * ends.
 */
using UnityEngine;

public class NPCController : MonoBehaviour
{
    

    [SerializeField]
    private bool _isWalking;

    public float WalkSpeed;

    [SerializeField]
    private float _walkCounter;
    [SerializeField]
    private float _waitCounter;

    /// <summary>
    /// 1–4 are up, down, right and left; 5–8 are the diagonals up-right, down-left, down-right and
    /// up-left.
    /// </summary>
    private int _direction;
    private Animator anim;

    private Rigidbody2D rb2D;

    // Start is called before the first frame update
    void Start()
    {

        rb2D = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();

        SetRandomWalkTime();
        SetRandomWaitTime();
        
    }

    // Update is called once per frame
    void Update()
    {

        // _isWalking starts false unless it is set in the inspector, so an NPC normally waits 2–4
        // s first.
        if (_isWalking)
        {
            _walkCounter -= Time.deltaTime;
            anim.SetBool("Walk", true);

            // Diagonals set both axes to WalkSpeed, so they move about 1.41 times faster than
            // straight moves; sideways moves flip the sprite by the sign of the x scale, while up
            // and down keep the last facing.
            switch (_direction)
            {

                case 1:
                    rb2D.velocity = new Vector2(0, WalkSpeed);
                    break;
                case 2:
                    rb2D.velocity = new Vector2(0, -WalkSpeed);
                    break;
                case 3:
                    rb2D.velocity = new Vector2(WalkSpeed, 0);
                    transform.localScale = new Vector2(-0.4f, transform.localScale.y);
                    break;
                case 4:
                    rb2D.velocity = new Vector2(-WalkSpeed, 0);
                    transform.localScale = new Vector2(0.4f, transform.localScale.y);
                    break;
                case 5:
                    rb2D.velocity = new Vector2(WalkSpeed, WalkSpeed);
                    transform.localScale = new Vector2(-0.4f, transform.localScale.y);
                    break;
                case 6:
                    rb2D.velocity = new Vector2(-WalkSpeed, -WalkSpeed);
                    transform.localScale = new Vector2(0.4f, transform.localScale.y);
                    break;
                case 7:
                    rb2D.velocity = new Vector2(WalkSpeed, -WalkSpeed);
                    transform.localScale = new Vector2(-0.4f, transform.localScale.y);
                    break;
                case 8:
                    rb2D.velocity = new Vector2(-WalkSpeed, WalkSpeed);
                    transform.localScale = new Vector2(0.4f, transform.localScale.y);
                    break;
            }

            // The next walk's length is drawn as this one ends, so it is ready when the wait
            // finishes; the wait counter is refilled the same way below.
            if (_walkCounter <= 0)
            {
                _isWalking = false;
                SetRandomWalkTime();
            }

        }
        else
        {
            _waitCounter -= Time.deltaTime;
            anim.SetBool("Walk", false);
            rb2D.velocity = new Vector2(0, 0);

            if (_waitCounter <= 0)
            {
                _isWalking = true;
                SetRandomWaitTime();
                SetRandomDirection();
            }
        }
    }

    private void SetRandomDirection()
    {
        // The int overload of Random.Range excludes the maximum, which gives directions 1–8, walks
        // of 1–3 s and waits of 2–4 s.
        _direction = Random.Range(1, 9);
    }

    private void SetRandomWalkTime()
    {
        _walkCounter = Random.Range(1, 4);
    }

    private void SetRandomWaitTime()
    {
        _waitCounter = Random.Range(2, 5);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.collider.tag == "Player")
        {
            rb2D.constraints = RigidbodyConstraints2D.FreezeAll;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        // Any collision ending, not just the player's, frees movement again while keeping rotation
        // locked.
        rb2D.constraints = RigidbodyConstraints2D.FreezeRotation;
    }



}

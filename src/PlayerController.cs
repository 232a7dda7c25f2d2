/*
 * Player singleton for movement, mood feedback and a forced walk home: Update turns input into
 * moveVelocity only while CanMove is true, and FixedUpdate applies it through the Rigidbody2D.
 * OnMentalHealthUpdated picks a fear level, face trigger and heartbeat clip from the value.
 * OnPlayerLosingHisShit starts GoingBackHome, which steers moveVelocity toward Home until the
 * player is within one unit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance;

    public bool CanMove = true;

    public bool IsOutside;

    private bool isMoving;

    [SerializeField]
    private AudioClip _heartBeating0;
    [SerializeField]
    private AudioClip _heartBeating1;
    [SerializeField]
    private AudioClip _heartBeating2;
    [SerializeField]
    private AudioSource _audioSource;

    private SpriteRenderer _spriteRenderer;
    private Rigidbody2D _rb2d;
    private Animator _bodyAnim;
    public Animator FaceAnim;


    private Vector2 moveVelocity;

    public float Speed;

    public Transform Home;



    /// <summary>
    /// Only the first PlayerController is kept as Instance; later copies destroy their GameObject.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != null)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(this);
    }

    // Start is called before the first frame update
    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
        _spriteRenderer = GetComponent<SpriteRenderer>();
        _rb2d = GetComponent<Rigidbody2D>();
        _bodyAnim = GetComponent<Animator>();
        // The player starts indoors; CameraFollow and MiniGameSelector both read this flag.
        IsOutside = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (CanMove)
        {
            // Normalizing makes any nonzero input full speed: a partial stick of (0.3, 0) still
            // becomes (Speed, 0), and zero input stays zero.
            Vector2 moveInput = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
            // to avoid player being faster when going diagnotal 
            moveVelocity = moveInput.normalized * Speed;
            if (Input.GetAxis("Horizontal") < 0)
            {
               transform.localScale = new Vector2(0.4f, transform.localScale.y);
            }
            if (Input.GetAxis("Horizontal") > 0)
            {
                transform.localScale = new Vector2(-0.4f, transform.localScale.y);
            }

            if (Input.GetAxis("Horizontal") == 0 && Input.GetAxis("Vertical") == 0)
            {
                _bodyAnim.SetBool("Walk", false);
            }
            else
            {
                _bodyAnim.SetBool("Walk", true);
            }
        }
        
    }

    /// <summary>
    /// Runs even when CanMove is false, so GoingBackHome can drive moveVelocity.
    /// </summary>
    private void FixedUpdate()
    {
        
            // Lerp with t = deltaTime × 5 moves a fraction of moveVelocity each step: with Speed 2
            // and 0.02 s steps, t is 0.1, so the body moves 0.2 units.
            _rb2d.MovePosition(Vector2.Lerp(transform.position, transform.position + (Vector3)moveVelocity, Time.deltaTime * 5f));
    }

    public void OnMentalHealthUpdated(float value)
    {

        // Bands: 0 clears the clip, below 33 (negatives too) is calm, 33 up to 66 is sad, and 66
        // and above is panic; for example, 50 gives Fear 1 and the second heartbeat. Play restarts
        // the clip on every call.
        if (value == 0)
        {
            _audioSource.clip = null;
        }
        else if (value < 33)
        {
            _bodyAnim.SetInteger("Fear", 0);
            FaceAnim.SetTrigger("Ilde_Neutral");
            _audioSource.clip = _heartBeating0;
        }
        else if (value >= 33 && value < 66)
        {
            _bodyAnim.SetInteger("Fear", 1);
            FaceAnim.SetTrigger("Ilde_Sad");
            _audioSource.clip = _heartBeating1;
        }
        else 
        {
            _bodyAnim.SetInteger("Fear", 2);
            FaceAnim.SetTrigger("Ilde_Panic");
            _audioSource.clip = _heartBeating2;
        }
        _audioSource.Play();
    }

    public void OnPlayerLosingHisShit()
    {
        FaceAnim.SetTrigger("Panic");
        StartCoroutine(GoingBackHome());
    }

    private IEnumerator GoingBackHome()
    {
        
        // With the collider off, the player passes through obstacles and triggers such as
        // HomeSwitch on the way home.
        GetComponent<Collider2D>().enabled = false;
        CanMove = false;
        while (Vector3.Distance(transform.position, Home.transform.position) > 1f)
        {
            Vector3 dir = (Home.transform.position - transform.position).normalized;
            moveVelocity = dir * (Speed * 1.5f);
            transform.localScale = new Vector2(0.4f * (dir.x > 0 ? -1 : 1), transform.localScale.y);
            yield return new WaitForFixedUpdate();
        }
        // Once CanMove is back, Update replaces the leftover homeward moveVelocity with input on
        // the next frame.
        CanMove = true;
        GetComponent<Collider2D>().enabled = true;
    }
}

/*
 * Drives the player character: each frame while alive it turns horizontal input into velocity,
 * mirrors the sprite to face the direction of travel, checks for ground under the feet, jumps, and
 * keeps the run and jump animations and a looping step sound in step with that state. Trigger
 * contacts remove coins and decrement the GameManager's counter, mark the player dead on touching
 * an enemy, and show or hide the portal button. Setting isDead, here or from UIManager, makes the
 * next Update freeze time and deactivate this object.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public float speed;
    public float jumpForce;
    /// <summary>
    /// Axis value in the range -1 to 1.
    /// </summary>
    private float moveInput;

    private Rigidbody2D rb;
    bool isGrounded;
    public Transform feetPos;
    public float checkRadius;
    public LayerMask whatIsGround;

    Animator anim;

    public AudioSource jumpSound;
    public AudioSource coinSound;
    public AudioSource leavesSound;
    public AudioSource snowSound;
    public bool isDead;

    GameManager gm;
    public GameObject openPortalButton;
    /// <summary>
    /// Must match the sprite's initial facing, since Flip only toggles it.
    /// </summary>
    bool facingRight = true;

    UIManager uim;

    /// <summary>
    /// Guards against calling Play every frame, which would restart the clip.
    /// </summary>
    bool soundIsPlaying = false;
    AudioSource currentStepSound;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim= GetComponent<Animator>();
        isDead = false; 
        gameObject.SetActive(true);
        gm = FindObjectOfType<GameManager>();

        uim = FindObjectOfType<UIManager>();
        if (uim.currentLevel == 1)
        {
            currentStepSound = snowSound;
        }
        else
        {
            currentStepSound = leavesSound;
        }

    }

    void Update()
    {
        if (isDead == false)
        {
            moveInput = Input.GetAxis("Horizontal");
            // Only the horizontal component is replaced, so gravity and jump velocity carry
            // through.
            rb.velocity = new Vector2(moveInput * speed, rb.velocity.y);

            if (facingRight == false && moveInput > 0)
            {
                Flip();
            }
            else if (facingRight == true && moveInput < 0)
            {
                Flip();
            }

            if (Input.GetKey(KeyCode.A) == false && Input.GetKey(KeyCode.D) == false)
            {
                anim.SetBool("Run", false);
                // Update can call PlayStepSound several times per frame, and the last call at the
                // end decides whether the sound stays on.
                PlayStepSound(false);
            }

            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D))
            {
                anim.SetBool("Run", true);
                PlayStepSound(true);
            }


            // Grounded when any collider on the whatIsGround layers overlaps a circle of
            // checkRadius around feetPos.
            isGrounded = Physics2D.OverlapCircle(feetPos.position, checkRadius, whatIsGround);
            if (isGrounded == true)
            {
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    PlayStepSound(false);
                    // This replaces the whole velocity, for example (0, 10) with jumpForce 10; the
                    // next frame restores the horizontal part from input.
                    rb.velocity = Vector2.up * jumpForce;
                    jumpSound.Play();
                }
            }

            if (isGrounded)
            {
                //прыжок на земле (из бега)
                anim.SetBool("Jump", false);
            }
            else
            {
                // Прыжок в воздухе (из падения)
                anim.SetBool("Jump", true);
                PlayStepSound(false);
            }

            if (rb.velocity != Vector2.zero && isGrounded == true)
            {
                PlayStepSound(true);
            }
            else
            {
                PlayStepSound(false);
            }

        }
        else
        {
            // Freezing time also stops physics for everything else in the scene, and deactivating
            // this object ends its own Update calls.
            Time.timeScale = 0;
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Starts the level's step clip only on the change from silent to running, and only when
    /// grounded; stopping always clears the flag.
    /// </summary>
    void PlayStepSound(bool isRunning)
    {
        if (isRunning && !soundIsPlaying)
        {
            soundIsPlaying = true;
            
            if (uim.currentLevel == 1)
            {
                if (isGrounded)
                {
                    snowSound.Play();
                }
            }
            else
            {
                if (isGrounded)
                {
                    leavesSound.Play();
                }
            }

        }
        else if (!isRunning)
        {
            soundIsPlaying = false;
            if (uim.currentLevel == 1)
            {
                snowSound.Stop();
            }
            else
            {
                leavesSound.Stop();
            }
        }
    }

    void Flip()
    {
        facingRight = !facingRight;
        Vector3 scaler = transform.localScale;
        // Negating the x scale mirrors the sprite along with its children, such as feetPos.
        scaler.x *= -1;
        transform.localScale = scaler;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Coin")
        {
            coinSound.Play();
            // The coin is hidden right away, but it is only destroyed 0.7 seconds later.
            collision.transform.localScale = new Vector3(0, 0, 0);
            Destroy(collision.gameObject, 0.7f);
            // GameManager opens the portal once this reaches zero.
            gm.coinCount--;
        }

        if (collision.gameObject.tag == "Enemy")
        {
            uim.gameOverText.text = $"Вы проиграли";
            uim.nextLevelButton.interactable = false;
            uim.gameOverPanel.SetActive(true);
            // The game over itself happens in the next Update.
            isDead=true;
        }

        if (collision.name.Equals("portal"))
        {
            openPortalButton.SetActive(true);

            
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.name.Equals("portal"))
        {
            openPortalButton.SetActive(false);
        }
    }
}

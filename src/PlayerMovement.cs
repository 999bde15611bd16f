using UnityEngine;

/// <summary>
/// Drives the player sideways with forces, capped at a walk or run speed, and flips the sprite to
/// face the direction of input.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    private Rigidbody2D rb;
    private float speed = 8000f;
    private float maxVelocity = 3f;
    private Vector2 force = Vector2.zero;
    private float horizontalForce;
    private Animator playerAnim;
    [HideInInspector]
    public bool isInteracting;

    // Start is called before the first frame update
    void Start()
    {
        rb = this.gameObject.GetComponent<Rigidbody2D>();
        playerAnim = this.gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Input is ignored while interacting or while animationState is 3; horizontalForce is then
        // zero, so FixedUpdate stops the body.
        if (!isInteracting && playerAnim.GetInteger("animationState") != 3)
        {
            // Raw axis gives -1, 0 or 1; the force is for one physics step, 8000 * fixedDeltaTime,
            // so it does not change with the frame rate.
            horizontalForce = Input.GetAxisRaw("Horizontal") * speed * Time.fixedDeltaTime;

            if (horizontalForce > 0 )
            {
                playerAnim.SetInteger("animationState", 1);
                this.transform.localScale = new Vector3(1, 1, 1);
            }
            else if (horizontalForce < 0)
            {
                playerAnim.SetInteger("animationState", 1);
                this.transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                playerAnim.SetInteger("animationState", 0);
            }
        }
        else
        {
            horizontalForce = 0;
        }
        

        // Holding Left Shift raises the cap from 3 to 9, which is the run speed.
        if (Input.GetKey(KeyCode.LeftShift) == true)
        {
            maxVelocity = 9f;
        }
        else
        {
            maxVelocity = 3f;
        }
        force = new Vector2(horizontalForce, 0f);
    }

    /// <summary>
    /// Force is built in Update and applied here at each physics step until the next Update
    /// builds it again.
    /// </summary>
    void FixedUpdate()
    {
        //stops x movement if force is 0
        if(force == Vector2.zero)
        {
            rb.velocity = new Vector2(0, rb.velocity.y);
        }

        //stops x movement if the player is moving to the left and the user is pressing to the right or vice versa
        if (force.x < 0 && rb.velocity.x > 0)
        {
            rb.velocity = new Vector2(0, rb.velocity.y);
        }
        else if (force.x > 0 && rb.velocity.x < 0)
        {
            rb.velocity = new Vector2(0, rb.velocity.y);
        }

        //if the velocity does not exceed the max velocity it goes forward
        if (Mathf.Abs(rb.velocity.x) < maxVelocity) //increase limit of velocity while holding shift
        {
            rb.AddForce(force);
        }
        //stop the player if it exceeds the max velocity
        else if (force.x < 0)
        {
            rb.velocity = new Vector2(-maxVelocity, rb.velocity.y);
        }
        else
        {
             // This branch also runs for zero force, so a body already at the cap is pushed to
             // +maxVelocity even with no input.
             rb.velocity = new Vector2(maxVelocity, rb.velocity.y);
        }
    }

    /// <summary>
    /// Resets the animator to idle.
    /// </summary>
    public void KeepPhone()
    {
        playerAnim.SetInteger("animationState", 0);
    }

}

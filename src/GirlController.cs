/*
 * Player runner: physics steps push her forward up to maxSpeed. Each frame a ground check drives
 * the animations, the step sound and the double-jump reset, and Jump handles both ground and air
 * jumps. Other scripts act on her through public members: hearts, movingEnabled, jumpEnabled,
 * SetDblJump, Bounce, and setPU, which starts a timed speed boost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class GirlController : MonoBehaviour
{
    public Rigidbody2D rb;
    public Animator anim;
    public GameObject groundCheck;
    public LayerMask isWalkable;
    public Text heartText;
    public int hearts;
    public GameObject coinCollect;
    public GameObject ceilingCheck;
    public GameObject heartsPf;

    /// <summary>
    /// Armed by a ground jump or by SetDblJump, spent by the air jump, and cleared on landing.
    /// </summary>
    private bool doubleJump = false;
    public float jumpForce = 2500f;
    public float maxSpeed = 30;

    [HideInInspector]
    public float veloIncerement = 5;
    private bool grounded, wasGrounded;
    private float velo;

    [HideInInspector]
    public bool coinPoweredUp;
    [HideInInspector]
    public float powerUpCount;
    private Vector3 lastPos;

    public bool setPU = false;
    public bool movingEnabled = true;
    public bool jumpEnabled = true;

    void Start() {
        lastPos = transform.position;
    }

    void Update() {
        wasGrounded = grounded;
        // Any collider on the isWalkable layers within 0.5 units of groundCheck counts as ground.
        Collider2D[] grnd = Physics2D.OverlapCircleAll(groundCheck.transform.position, 0.5f, isWalkable);
        if (grnd.Length > 0)
        {
            grounded = true;
            anim.SetBool("Grounded", true);
        }
        else
        {
            grounded = false;
            anim.SetBool("Grounded", false);
        }
        // Rising more than 0.2 units since the last frame also counts, so an upward launch
        // triggers the jump animation even while the ground check still passes.
        if ((wasGrounded && !grounded) || transform.position.y - lastPos.y > 0.2f)
        {
            anim.SetTrigger("Jump");
            AudioManager.inst.Stop("Step");
        }
        else
        {
            anim.ResetTrigger("Jump");
        }

        if (!wasGrounded && grounded)
        {
            AudioManager.inst.Play("Step");
            if (doubleJump)
            {
                doubleJump = false;
            }
        }
        // setPU is a request flag, and clearing it first means each request starts only one boost
        // coroutine.
        if (setPU)
        {
            setPU = false;
            StartCoroutine(PowerUpPlayer());
        }
        lastPos = transform.position;
        heartText.text = hearts.ToString();
    }

    private void FixedUpdate()
    {
        if (movingEnabled)
        {
            // veloIncerement is added every physics step with no time scaling: from rest, with 5
            // per step and maxSpeed 30, she reaches 30 after six steps and is then held there.
            if (rb.velocity.x < maxSpeed)
            {
                velo = rb.velocity.x;
                velo += veloIncerement;
                rb.velocity = new Vector3(velo, rb.velocity.y, 0);
                anim.SetFloat("Velocity", velo);
            }
            else
            {
                rb.velocity = new Vector2(maxSpeed, rb.velocity.y);
            }
            // Upward speed is capped at three times maxSpeed, which is 90 with the default of 30.
            if (rb.velocity.y > maxSpeed * 3)
            {
                rb.velocity = new Vector2(rb.velocity.x, maxSpeed * 3);
            }
        }
    }

    public void Jump()
    {
        if (jumpEnabled)
        {
            if (!grounded) {
                if (doubleJump) 
                {
                    StartCoroutine(DblJump());
                } 
            } else 
            {
                AudioManager.inst.Play("Jump");
                rb.AddForce(Vector2.up * jumpForce);
                doubleJump = true;
                // A ground jump also restarts running if it had been paused.
                if (!movingEnabled)
                {
                    movingEnabled = true;
                }
            }
        }
    }

    public IEnumerator DblJump()
    {
        yield return new WaitForSeconds(.1f);
        anim.SetTrigger("Jump");
        AudioManager.inst.Play("Jump");
        // Vertical speed is zeroed before the push, so the air jump gives the same lift whether
        // she was rising or falling.
        rb.velocity = new Vector2(rb.velocity.x, 0);
        rb.AddForce(Vector2.up * jumpForce);
        doubleJump = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Heart")
        {
            AudioManager.inst.Play("Collect");
            hearts += 1;
            Instantiate(coinCollect, transform.position + new Vector3(0, 0, 1), Quaternion.identity, transform);
            Destroy(collision.gameObject);
        }
    }

    public bool GetGrounded()
    {
        return grounded;
    }

    public IEnumerator Bounce(Transform trans, float bf)
    {
        rb.velocity = Vector2.zero;
        // dir is not normalized, so the push grows with the distance between the two centres.
        Vector2 dir = transform.position - trans.position;
        rb.AddForce(dir * bf);
        // Running stops for 0.5 s so that FixedUpdate's forward push does not override the
        // knockback.
        movingEnabled = false;
        Debug.Log(0);
        anim.SetTrigger("Bumped");
        yield return new WaitForSeconds(0.5f);
        movingEnabled = true;
        Debug.Log(1);
    }

    public void SpawnHearts()
    {
        Instantiate(heartsPf, transform.position + new Vector3(11, 2, 1), Quaternion.identity);
        AudioManager.inst.Play("Kiss");
        GameManager.instance.FinishedLevel();
    }

    public IEnumerator PowerUpPlayer()
    {
        // The first pickup doubles the acceleration and multiplies top and current forward speed
        // by 1.5, so maxSpeed 30 becomes 45. Pickups during a boost only raise powerUpCount, and
        // each adds another 5 s before all three values are divided back.
        if (GetComponent<GirlController>() != null)
        {
            if (!GetComponent<GirlController>().coinPoweredUp)
            {
                GirlController pc = GetComponent<GirlController>();
                pc.coinPoweredUp = true;
                pc.veloIncerement *= 2;
                pc.maxSpeed *= 1.5f;
                pc.rb.velocity = new Vector3(pc.rb.velocity.x * 1.5f, pc.rb.velocity.y);
                yield return new WaitForSeconds(5);
                while (pc.powerUpCount > 0)
                {
                    pc.powerUpCount--;
                    yield return new WaitForSeconds(5);
                }
                pc.coinPoweredUp = false;
                pc.veloIncerement /= 2;
                pc.maxSpeed /= 1.5f;
                pc.rb.velocity = new Vector3(pc.rb.velocity.x / 1.5f, pc.rb.velocity.y);
            }
            else
            {
                GetComponent<GirlController>().powerUpCount += 1;
            }
        }
    }

    public void SetDblJump(bool val)
    {
        doubleJump = val;
    }
}

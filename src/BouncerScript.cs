/*
 * Bounce pad for the player: it plays a sound chosen by this object's tag, launches her upward,
 * re-arms her double jump and adds bounty to her hearts.
 */
using UnityEngine;

public class BouncerScript : MonoBehaviour
{
    public float bounceForce;
    public int bounty;
    public Animator anim;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if(gameObject.tag == "SuperJump")
            {
                AudioManager.inst.Play("Superjump");
            }
            else if (gameObject.tag == "Chest")
            {
                AudioManager.inst.Play("Chest");
            }
            else if (gameObject.tag == "Spikes")
            {
                AudioManager.inst.Play("Spikes");
            }
            else
            {
                AudioManager.inst.Play("Obstacle");
            }
            Rigidbody2D rb = collision.gameObject.GetComponent<Rigidbody2D>();
            Vector2 velo = rb.velocity;
            // The vertical speed is replaced rather than added to, so a fall at any speed turns
            // into the same bounce.
            velo.y = bounceForce;
            rb.velocity = velo;
            anim.SetTrigger("Stomped");
            GirlController girl = collision.gameObject.GetComponent<GirlController>();
            girl.SetDblJump(true);
            // Hearts never drop below zero: with 5 hearts and a bounty of -8, the sum -3 fails the
            // test and hearts become 0.
            if (girl.hearts + bounty > 0)
            {
                girl.hearts += bounty;
            }
            else
            {
                girl.hearts = 0;
            }
        }
    }
}

/*
 * Launches the player upward by setting her vertical velocity to bounceForce while keeping her
 * horizontal speed. It then adds bounty hearts and sets setPU.
 */
using UnityEngine;

public class SuperBouncer : MonoBehaviour
{
    public int bounty;
    public float bounceForce;
    public Animator anim;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            AudioManager.inst.Play("PowerUp");
            Rigidbody2D player = collision.gameObject.GetComponent<Rigidbody2D>();
            Vector2 vel = player.velocity;
            vel.y = bounceForce;
            player.velocity = vel;
            anim.SetTrigger("Stomped");
            GirlController girl = collision.gameObject.GetComponent<GirlController>();
            // No upper limit is applied to the hearts here.
            girl.hearts += bounty;
            girl.setPU = true;
        }
    }
}

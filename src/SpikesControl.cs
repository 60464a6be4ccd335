/*
 * Hurts the player on contact: it bounces her away, plays the spike animation and takes damage
 * hearts, clamped at zero.
 */
using UnityEngine;

public class SpikesControl : MonoBehaviour
{
    public GameObject pla;
    public float bounceForce = 100f;
    public int damage = 10;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            GirlController player = collision.gameObject.GetComponent<GirlController>();
            // The bounce coroutine runs on the spikes, so destroying or disabling them stops it.
            StartCoroutine(player.Bounce(transform, bounceForce));
            gameObject.GetComponent<Animator>().SetTrigger("Spikes");
            pla = collision.gameObject;
            // With 25 hearts and damage 10 she keeps 15; with 8 hearts she drops to 0.
            int newHealth = player.hearts - damage;
            if(newHealth > 0)
            {
                player.hearts = newHealth;
            }
            else
            {
                player.hearts = 0;
            }
            
        }

    }

}

using UnityEngine;

/// <summary>
/// Knocks the player back and removes damage hearts, never going below zero.
/// </summary>
public class HaterControl : MonoBehaviour
{

    public float bounceForce = 50;
    public int damage = 10;
    public GameObject pla;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            AudioManager.inst.Play("Bump");
            GirlController girl = collision.gameObject.GetComponent<GirlController>();
            // The knockback coroutine runs on the girl, since this object is destroyed within
            // 0.5 s, before running is switched back on.
            girl.StartCoroutine(girl.Bounce(transform, bounceForce));
            gameObject.GetComponent<Animator>().SetTrigger("Bounced");
            pla = collision.gameObject;
            int newHealth = girl.hearts - damage;
            if (newHealth > 0)
            {
                girl.hearts = newHealth;
            }
            else
            {
                girl.hearts = 0;
            }
        }
    }

    public void Destroyer()
    {
        Destroy(gameObject);
    }
}

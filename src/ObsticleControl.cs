using UnityEngine;

public class ObsticleControl : MonoBehaviour
{
    GameObject pla;
    public float bounceForce = 100f;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // The coroutine runs on this obstacle, so Destroyer ends an unfinished bounce.
            StartCoroutine(collision.gameObject.GetComponent<GirlController>().Bounce(transform, bounceForce));
            pla = collision.gameObject;
        }
    }

    public void Destroyer()
    {
        Destroy(gameObject);
    }
}

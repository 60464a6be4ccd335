using UnityEngine;

public class ObsticleControl : MonoBehaviour
{
    GameObject pla;
    public float bounceForce = 100f;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // The coroutine runs on the girl, so Destroyer can't end an unfinished bounce.
            GirlController girl = collision.gameObject.GetComponent<GirlController>();
            girl.StartCoroutine(girl.Bounce(transform, bounceForce));
            pla = collision.gameObject;
        }
    }

    public void Destroyer()
    {
        Destroy(gameObject);
    }
}

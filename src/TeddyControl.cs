/*
 * Makes a teddy follow the player after she first touches it, and counts it toward GameManager's
 * teddies.
 */
using UnityEngine;

public class TeddyControl : MonoBehaviour
{
    private Transform target;
    private float dist;
    public float xPlacement;
    public float yPlacement;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the first touch counts; a teddy that already follows her may leave and touch again.
        if (collision.gameObject.tag == "Player" && target == null)
        {
            AudioManager.inst.Play("Teddy");
            target = collision.gameObject.transform;
            // The count is capped at 3; teddies picked up after the third still follow her but
            // don't raise it.
            if (GameManager.instance.teddies < 3)
            {
                GameManager.instance.teddies++;
            }
        }
    }

    private void FixedUpdate()
    {
        if (target != null)
        {
            dist = Vector3.Distance(transform.position, target.position);

            // Speed is twice the distance, so a teddy 3 units away moves at 6 units a second and
            // slows as it nears its offset spot beside her.
            transform.position = Vector2.MoveTowards(transform.position, target.position + new Vector3(xPlacement, yPlacement), dist * Time.deltaTime * 2);
        }
    }

}

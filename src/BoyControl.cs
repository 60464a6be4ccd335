/*
 * When the player enters this trigger, her running and her speed are stopped, and both her finish
 * animation and this object's animation are triggered.
 */
using UnityEngine;

public class BoyControl : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<GirlController>().movingEnabled = false;
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            collision.gameObject.GetComponent<Animator>().SetTrigger("FinishedLevel");
            GetComponent<Animator>().SetTrigger("Kissed");
        }
    }
}

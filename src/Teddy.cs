/*
 * Picking this up plays the collect sound, adds one to the level's teddy count and removes the
 * object.
 */
using UnityEngine;

public class Teddy : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            AudioManager.inst.Play("Collect");
            GameManager.instance.teddies++;
            Destroy(gameObject);
        }
    }
}

/*
 * Once the sprite's right edge passes the left edge of the camera view, the sprite jumps ahead by
 * four of its own widths.
 */
using UnityEngine;

public class City : MonoBehaviour
{
    void FixedUpdate()
    {
        if (transform.position.x + GetComponent<SpriteRenderer>().bounds.size.x < Camera.main.ViewportToWorldPoint(new Vector3(0, 1, Camera.main.nearClipPlane)).x)
        {
            transform.position += new Vector3(GetComponent<SpriteRenderer>().bounds.size.x, 0, 0) * 4;
        }
    }
}

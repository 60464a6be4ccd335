/*
 * Drifts left each physics step in the parent's space and, once far enough behind the camera, is
 * moved right so it scrolls in again.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public float horizontalSpeed = 0.1f;

	void FixedUpdate()
    {
        transform.Translate(new Vector3(-horizontalSpeed, 0, 0), transform.parent);
        if (transform.position.x + transform.localScale.x < Camera.main.transform.position.x - Camera.main.orthographicSize * 2)
        {
            transform.position += new Vector3(Camera.main.orthographicSize * 5 + transform.parent.transform.position.x, 0, 0);
        }
    }
}

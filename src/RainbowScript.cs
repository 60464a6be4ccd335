/*
 * Moving platform: once the player first enters its trigger it starts moving and never stops. She
 * rides along as its child while she stays inside. It visits the waypoints in order and, after the
 * last, starts again from the first.
 */
using UnityEngine;

public class RainbowScript : MonoBehaviour
{
    public Transform[] waypoints;
    public float speed;
    public bool moving;
    int currentWaypoint = 0;

    void FixedUpdate()
    {
        if (moving)
        {
            // MoveTowards goes away from the target with a negative step, so only the size of the
            // speed is used.
            transform.position = Vector3.MoveTowards(transform.position, waypoints[currentWaypoint].position, Mathf.Abs(speed) * Time.deltaTime);
            // Exact equality works because MoveTowards lands exactly on the target once the
            // remaining distance fits in one step.
            if (transform.position == waypoints[currentWaypoint].transform.position)
            {
                currentWaypoint++;
            }
            if (currentWaypoint >= waypoints.Length)
            {
                currentWaypoint = 0;
                speed *= -1;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            col.transform.parent = transform;
            moving = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            col.transform.parent = null;
        }
    }
}

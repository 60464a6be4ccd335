using UnityEngine;

public class Camera_follow : MonoBehaviour
{
    public Transform player;
    // The depth of −50 matches the one LevelGoalControl's glide keeps.
    public Vector3 offset = new Vector3(0, 0, -50);

    /// <summary>
    /// Keeps the camera on the runner while enabled; LevelGoalControl disables it at the goal.
    /// </summary>
    void LateUpdate()
    {
        transform.position = player.position + offset;
    }
}

/*
 * Hides its own game object and resets game time to normal speed.
 */
using UnityEngine;

public class PauseMenuController : MonoBehaviour
{
  public void Disable()
    {
        gameObject.SetActive(false);
    }

    public void TimeScaleSetting()
    {
        // A scale of 1 runs game time at real-time speed.
        Time.timeScale = 1;
    }
}

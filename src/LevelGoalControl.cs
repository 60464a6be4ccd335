/*
 * When the player reaches the goal, camera following stops, the in-game UI is hidden and jumps are
 * blocked. From then on the camera glides to the goal each frame, and EnableMenu shows the end UI.
 */
using UnityEngine;

public class LevelGoalControl : MonoBehaviour
{

    public GameObject endGameUI;

    public GameObject inGameUI;

    public bool levelfinished = false;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            levelfinished = true;
            Camera.main.GetComponent<Camera_follow>().enabled = false;
            inGameUI.SetActive(false);
            collision.gameObject.GetComponent<GirlController>().jumpEnabled = false;
        }
    }

    void Update()
    {
        if (levelfinished)
        {
            // Moves at 15 units per second toward the goal, offset 50 units back on z.
            Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, transform.position + new Vector3(0,0, -50), 15 * Time.deltaTime);
        }
    }

    public void EnableMenu()
    {
        endGameUI.SetActive(true);
    }
}

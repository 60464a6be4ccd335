/*
 * Close fires the Animator's Closes trigger, and Disable hides the prompt's game object as a
 * separate step.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetPrompt : MonoBehaviour
{
    public void Close()
    {
        GetComponent<Animator>().SetTrigger("Closes");
    }
    public void Disable()
    {
        gameObject.SetActive(false);
    }
}

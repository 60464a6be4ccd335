/*
 * Deactivate hides this button's object and makes it non-interactable; ActivateButton restores
 * only its interactability.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpControl : MonoBehaviour
{

    public void Deactivate()
    {
        gameObject.GetComponent<Button>().interactable = false;
        gameObject.SetActive(false);
    }

    public void ActivateButton()
    {
        gameObject.GetComponent<Button>().interactable = true;
    }
}

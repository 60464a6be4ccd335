/*
 * Hides its own game object when Deactivate is called.
 */
using UnityEngine;

public class StartMenuControl : MonoBehaviour
{
    public void Deactivate()
    {
        // An inactive object stops receiving Update calls.
        gameObject.SetActive(false);
    }
}

/*
 * Lets other code hide this component's game object by calling Deactivate.
 */
using UnityEngine;

public class LevelsControl : MonoBehaviour
{
    void Awake()
    {
      
    }
    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Removes its own object timeToDie seconds after Start.
/// </summary>
public class Destroyer : MonoBehaviour
{

    public float timeToDie = 1;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Death());
    }

    IEnumerator Death()
    {
        yield return new WaitForSeconds(timeToDie);
        Destroy(gameObject);
    }
}

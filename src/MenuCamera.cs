/*
 * Glides the camera at 15 units a second toward either its Awake position or pos2, picking the
 * target each frame from camAtA, which MainMenu sets.
 */
using UnityEngine;

public class MenuCamera : MonoBehaviour
{
    private Vector3 pos1;
    public GameObject pos2;

    public bool camAtA = true;

    private void Awake()
    {
        pos1 = transform.position;
    }

    private void Update()
    {
        if (!camAtA)
            transform.position = Vector2.MoveTowards(transform.position, pos2.transform.position, 15 * Time.deltaTime);
        else
            transform.position = Vector2.MoveTowards(transform.position, pos1, 15 * Time.deltaTime);

    }
}

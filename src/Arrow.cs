/*
 * Holds one end of an arrow link: which way it faces, its linked partner, and whether that link is
 * active.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    public bool activated;
    public Arrow sibling;
    public Vector2 direction;

    public void Rotate (float angle)
    {
        this.transform.RotateAround (this.transform.position, Vector3.forward, angle);
    }
}

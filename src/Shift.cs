/*
 * Performs the physics side of a shift. AttemptMove casts from the root platform in the swipe
 * direction, records the first platform hit as the side platform, and hands both to the
 * controller's current state. SetValues, called as a move animation starts, saves the enabled and
 * kinematic flags of the side platform's child colliders and bodies, then disables the colliders
 * and makes the bodies kinematic. ResetValues restores those flags, and the controller's IsMoving
 * is true between the two calls.
 */
using UnityEngine;

public class Shift : MonoBehaviour
{

    private Transform sidePlatform;

    private Rigidbody2D[] sidePlRigidbodies;
    private Collider2D[] sidePlColliders;
    private bool[] auxPlRigidbodies;
    private bool[] auxPlColliders;


    public void AttemptMove(Vector2 direction)
    {
        // Without a root platform nothing is cast, and the side platform stays as it was.
        if (ShiftController.getInstance().RootPlatform && isPlatformHit(direction, ref sidePlatform))
        {
            ShiftController.getInstance().SidePlatform = sidePlatform;
            ShiftController.getInstance().State.Move(ShiftController.getInstance().RootPlatform, ShiftController.getInstance().SidePlatform);
        }
    }

    private bool isPlatformHit(Vector2 direction, ref Transform objectHit)
    {

        // The root's own colliders are switched off so a ray starting inside the root cannot
        // report the root itself, then switched back on.
        Collider2D[] array = ShiftController.getInstance().RootPlatform.GetComponents<Collider2D>();

        foreach (Collider2D c in array)
        {
            c.enabled = false;
        }

        // Only layer 8 is tested, with unlimited range, so the nearest layer-8 collider in that
        // direction becomes the side platform.
        RaycastHit2D result = Physics2D.Raycast(ShiftController.getInstance().RootPlatform.transform.position, direction, Mathf.Infinity, 1 << 8);

        //restore state
        foreach (Collider2D c in array)
        {
            c.enabled = true;
        }

        if (result.collider != null)
        {
            // objectHit is written only on a hit, so a miss leaves the previous side platform in
            // place.
            objectHit = result.transform;
            return true;
        }

        return false;
    }

    public void SetValues()
    {

        ShiftController.getInstance().IsMoving = true;

        sidePlColliders = ShiftController.getInstance().SidePlatform.GetComponentsInChildren<Collider2D>();
        sidePlRigidbodies = ShiftController.getInstance().SidePlatform.GetComponentsInChildren<Rigidbody2D>();
        // These arrays are index-aligned with the component arrays, so SetValues must run before
        // ResetValues.
        auxPlRigidbodies = new bool[sidePlRigidbodies.Length];
        auxPlColliders = new bool[sidePlColliders.Length];

        for (int i = 0; i < auxPlRigidbodies.Length; i++)
        {
            auxPlRigidbodies[i] = sidePlRigidbodies[i].isKinematic;
        }

        for (int i = 0; i < auxPlColliders.Length; i++)
        {
            auxPlColliders[i] = sidePlColliders[i].enabled;
        }


        foreach (Rigidbody2D r in sidePlRigidbodies)
        {
            r.isKinematic = true;
        }

        foreach (Collider2D c in sidePlColliders)
        {
            c.enabled = false;
        }


    }

    public void ResetValues()
    {

        for (int i = 0; i < auxPlColliders.Length; i++)
        {
            sidePlColliders[i].enabled = auxPlColliders[i];
        }

        // The side platform's own collider is re-enabled whatever its saved flag was.
        sidePlatform.GetComponent<Collider2D>().enabled = true;


        for (int i = 0; i < auxPlRigidbodies.Length; i++)
        {
            sidePlRigidbodies[i].isKinematic = auxPlRigidbodies[i];
        }

        ShiftController.getInstance().IsMoving = false;

    }


}

/*
 * Swaps the root and side platforms while flipping the side platform two ways: an instant
 * 180-degree turn about the x axis, and an animated mirror of its x scale alongside the position
 * swap. Before moving, loose objects are re-parented to the platforms under them, and rigidbodies
 * around the side platform are switched between kinematic and dynamic. Afterwards the Platform's
 * rotatedBy180 flag is toggled and every child arrow reversed.
 */
using System.Collections;
using UnityEngine;

public class ReflectRotateShiftState : MonoBehaviour, IShiftState
{

    private Shift shift;
    private Transform rootPlatform;
    private Transform sidePlatform;

    private Vector3 rootPos;
    private Vector3 sidePos;

    public ReflectRotateShiftState()
    {

    }

    void Awake()
    {
        shift = GameObject.FindGameObjectWithTag("ShiftSystem").GetComponent<Shift>();
    }

    public void Move(Transform rootPlatform, Transform sidePlatform)
    {
        Platform p = sidePlatform.GetComponent<Platform>();
        this.rootPlatform = rootPlatform;
        this.sidePlatform = sidePlatform;
        rootPos = rootPlatform.position;
        sidePos = sidePlatform.position;
        // Moved objects are re-parented before the swap so they travel with the platform under
        // them.
        ShiftController.getInstance().RootMovedObjects();
        
        // Physics flags are adjusted before the move coroutine starts, so the first animation step
        // already sees them.
        Manage();
        StartCoroutine("InitiateMove");
        
        // The turn is about the platform's own position, so it changes orientation without
        // displacing it.
        sidePlatform.RotateAround(sidePlatform.position, Vector3.left, 180f);
        
 
        StartCoroutine("InitiateReflect");
        // Toggled rather than set, so shifting the same platform again restores the flag.
        p.rotatedBy180 = !p.rotatedBy180;

        ChangeArrowsDir();

    }

    private void ChangeArrowsDir()
    {
        // Every arrow is negated, since the x mirror reverses horizontal directions and the turn
        // reverses vertical ones.
        Arrow[] array = sidePlatform.GetComponentsInChildren<Arrow>();

        foreach(Arrow a in array)
        {
            a.direction = -a.direction;
        }
    }

    IEnumerator InitiateReflect()
    {

        // Only the x scale is negated, e.g. (1, 1, 1) + (-2, 0, 0) gives (-1, 1, 1).
        Vector3 to = sidePlatform.localScale + new Vector3(-2 * sidePlatform.localScale.x, 0, 0);
        // The threshold is the squared length of (0.05, 0.05, 0.05), 0.0075, so the loop stops
        // within about 0.087 units and then snaps.
        float trigger = new Vector3(0.05f, 0.05f, 0.05f).sqrMagnitude;

        while ((sidePlatform.localScale - to).sqrMagnitude > trigger)
        {
            sidePlatform.localScale = Vector3.Lerp(sidePlatform.localScale, to, 0.24f);
            yield return null;
        }

        sidePlatform.localScale = to;
    }

    private void Manage()
    { 
        Collider2D sideCol = sidePlatform.GetComponent<Collider2D>();
        
        // Box casts one unit up and one unit down using the side collider's size, skipping layer
        // 8, the layer the platform raycasts target.
        RaycastHit2D[] resultU = Physics2D.BoxCastAll(sidePlatform.position, sideCol.bounds.size, 0f, Vector3.up, 1f, ~(1 << 8));
        RaycastHit2D[] resultD = Physics2D.BoxCastAll(sidePlatform.position, sideCol.bounds.size, 0f, Vector3.down, 1f, ~(1 << 8));

        foreach (RaycastHit2D r in resultU)
        {
            Rigidbody2D body = r.transform.GetComponent<Rigidbody2D>();
            // Only bodies parented to the side platform are made kinematic, so objects on top ride
            // along without physics.
            if (body && body.transform.parent == sidePlatform)
            {
                body.isKinematic = true;
            }
        }

        foreach (RaycastHit2D r in resultD)
        {
            Rigidbody2D body = r.transform.GetComponent<Rigidbody2D>();
            // Any body found below becomes dynamic, whoever its parent is.
            if (body)
            {
                body.isKinematic = false;
            }
        }
       

    }

    public IEnumerator InitiateMove()
    {
        shift.SetValues();

        // The swap loop matches the other states, and Shift brackets it to disable and later
        // restore side-platform physics.
        while (rootPlatform.position - sidePos != Vector3.zero)
        {
            rootPlatform.position = Vector3.Lerp(rootPlatform.position, sidePos, .3f);
            sidePlatform.position = Vector3.Lerp(sidePlatform.position, rootPos, .3f);
            yield return null;
        }

        shift.ResetValues();
        ShiftController.getInstance().NotifyShiftOccured();
    }
}

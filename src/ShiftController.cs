/*
 * Singleton that coordinates each swipe. AttemptMove pushes at-risk objects back onto their
 * platforms, finds the platform under the player and takes its shift state, re-parents moved
 * objects, then lets Shift find the side platform and run that state. Shift states call
 * NotifyShiftOccured when their animation ends, which clears the at-risk set and informs each
 * listener in registration order.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShiftController : MonoBehaviour
{

    private IShiftState state;
    [HideInInspector]
	public Transform RootPlatform;
    [HideInInspector]
    public Transform SidePlatform;
    [HideInInspector]
    public bool IsMoving;

    private static ShiftController instance = null;

    private LinkedList<IShiftListener> shiftListeners;
    public HashSet<Transform> movedObjects;
    public HashSet<Transform> objectsAtRisk;

    private Shift shift;
    private Player player;

    public IShiftState State
    {
        get { return state; }
        set { state = value; }
    }

    void Awake()
    {
        // The first instance to wake keeps the singleton slot. Later ones still build their own
        // collections, but getInstance never returns them.
        if (instance == null)
        {
            instance = this;
        }

        shiftListeners = new LinkedList<IShiftListener>();
        objectsAtRisk = new HashSet<Transform>();
        movedObjects = new HashSet<Transform>();

        shift = GameObject.FindGameObjectWithTag("ShiftSystem").GetComponent<Shift>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

    }

    public static ShiftController getInstance()
    {
        return instance;
    }

    public void AddListener(IShiftListener listener)
    {
        shiftListeners.AddLast(listener);
    }

    public void NotifyShiftOccured()
    {
        objectsAtRisk.Clear();
        // Listeners are called in the order they were added.
        foreach (IShiftListener l in shiftListeners)
        {
            l.ShiftOccured();
        }
    }

    public void AttemptMove(Vector2 dir)
    {
        MoveSafe();
        InitializeRootPlatform();
        RootMovedObjects();
        shift.AttemptMove(dir);
    }

    private void MoveSafe()
    {
        
        foreach(Transform t in objectsAtRisk)
        {
            Vector3 origin = t.transform.position;
            // Each at-risk object must have a parent with a Collider2D.
            Collider2D col = t.parent.GetComponent<Collider2D>();

            // An object left of its parent's position moves 0.2 units inside the left bound,
            // otherwise 0.2 inside the right bound. E.g. parent at x 2 with bounds 0..4 and the
            // object at 1 gives x 0.2.
            if (col.transform.position.x > t.position.x)
            {
                t.transform.position = new Vector3(col.bounds.min.x + 0.2f, origin.y, origin.z);
            }
            else
            {
                t.transform.position = new Vector3(col.bounds.max.x - 0.2f, origin.y, origin.z);
            }
        }
        objectsAtRisk.Clear();
    
    }

    private void InitializeRootPlatform()
    {

        // Looks up to 3 units below the player on layer 8. On a miss, RootPlatform and state keep
        // their previous values.
        RaycastHit2D result = Physics2D.Raycast(player.transform.position, -Vector2.up, 3f, 1 << 8);

        if (result.transform)
        {
            RootPlatform = result.transform;
            // Parenting the player to the root makes it travel with the platform during the swap.
            player.transform.SetParent(RootPlatform);
            state = RootPlatform.GetComponent<Platform>().getState();
        }

    }

    public void RootMovedObjects()
    {
        foreach (Transform t in movedObjects)
        {
            // The player is skipped because InitializeRootPlatform already parents it.
            if (t.tag != "Player")
            {
                RootMovedObject(t);
            }
        }   
        // Clearing after the loop roots each recorded object once per call.
        movedObjects.Clear();
    }

    // has been moved in any manner
    private void RootMovedObject(Transform transform)
    {
        // Same 3-unit downward layer-8 ray; on a miss the object keeps its current parent.
        RaycastHit2D result = Physics2D.Raycast(transform.position, -Vector2.up, 3f, 1 << 8);

        if (result.transform)
        {
            transform.SetParent(result.transform);
        }
    }



}

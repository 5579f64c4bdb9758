/*
 * Swaps the root and side platforms and turns the side platform 180 degrees about the x axis at
 * once. Before the swap, loose objects are re-parented and rigidbodies around the side platform
 * are made kinematic or dynamic. After the turn, the Platform's rotatedBy180 flag is toggled and
 * its vertical arrows reversed.
 */
using System.Collections;
using UnityEngine;

public class RotationShiftState : MonoBehaviour, IShiftState
{

    private Shift shift;
    private Transform rootPlatform;
    private Transform sidePlatform;

    private Vector3 rootPos;
    private Vector3 sidePos;

    public RotationShiftState()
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
        // Moved objects are re-parented first, so anything standing on a platform moves with it.
        ShiftController.getInstance().RootMovedObjects();

        // Above and below bodies are adjusted before the coroutine's first frame runs.
        Manage();
        StartCoroutine("InitiateMove");

        // The turn happens about the platform's own position, so only its orientation changes
        // while the swap animates its position.
        sidePlatform.RotateAround(sidePlatform.position, Vector3.left, 180f);

        // Toggling keeps the flag in step with an even or odd number of turns.
        p.rotatedBy180 = !p.rotatedBy180;

        ChangeArrowsDir();

    }

    private void ChangeArrowsDir()
    {
        Arrow[] array = sidePlatform.GetComponentsInChildren<Arrow>();

        foreach (Arrow a in array)
        {
            // Only up and down arrows flip, since a turn about the x axis reverses vertical
            // direction and leaves horizontal direction alone.
            if (a.direction == Vector2.up || a.direction == Vector2.down)
            {
                a.direction = -a.direction;
            }
        }
    }

    private void Manage()
    {
        Collider2D sideCol = sidePlatform.GetComponent<Collider2D>();

        // Each cast sweeps a box the size of the side collider one unit up or down, ignoring layer
        // 8.
        RaycastHit2D[] resultU = Physics2D.BoxCastAll(sidePlatform.position, sideCol.bounds.size, 0f, Vector3.up, 1f, ~(1 << 8));
        RaycastHit2D[] resultD = Physics2D.BoxCastAll(sidePlatform.position, sideCol.bounds.size, 0f, Vector3.down, 1f, ~(1 << 8));

        foreach (RaycastHit2D r in resultU)
        {
            Rigidbody2D body = r.transform.GetComponent<Rigidbody2D>();
            // Children of the side platform hit above become kinematic so the turn carries them.
            if (body && body.transform.parent == sidePlatform)
            {
                body.isKinematic = true;
            }
        }

        foreach (RaycastHit2D r in resultD)
        {
            Rigidbody2D body = r.transform.GetComponent<Rigidbody2D>();
            // Every body found below is made dynamic, parented or not.
            if (body)
            {
                body.isKinematic = false;
            }
        }


    }

    public IEnumerator InitiateMove()
    {
        shift.SetValues();

        // Exact equality ends the loop, and each frame covers 30% of the remaining distance.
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

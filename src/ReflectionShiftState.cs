/*
 * Swaps the root and side platforms while mirroring the side platform's x scale. Move starts the
 * position swap and the mirror as two coroutines running side by side, then reverses the
 * horizontal arrows under the side platform. Unlike the rotating states, it does no re-parenting
 * or kinematic changes before moving.
 */
using System.Collections;
using UnityEngine;

public class ReflectionShiftState : MonoBehaviour, IShiftState
{

    private Shift shift;
    private Transform rootPlatform;
    private Transform sidePlatform;

    private Vector3 rootPos;
    private Vector3 sidePos;

    public ReflectionShiftState()
    {

    }

    void Awake()
    {
        shift = GameObject.FindGameObjectWithTag("ShiftSystem").GetComponent<Shift>();
    }

    public virtual void Move(Transform rootPlatform, Transform sidePlatform)
    {
        this.rootPlatform = rootPlatform;
        this.sidePlatform = sidePlatform;
        rootPos = rootPlatform.position;
        sidePos = sidePlatform.position;
        StartCoroutine("InitiateMove");
        StartCoroutine("InitiateReflect");

        ChangeArrowsDir();
    }

    private void ChangeArrowsDir()
    {
        Arrow[] array = sidePlatform.GetComponentsInChildren<Arrow>();

        foreach (Arrow a in array)
        {
            // Only left and right arrows flip, because the mirror changes horizontal direction.
            // Up, down and other vectors stay as they are.
            if (a.direction == Vector2.left || a.direction == Vector2.right)
            {
                a.direction = -a.direction;
            }
            
        }
    }


    IEnumerator InitiateReflect()
    {

        // Negating just the x scale mirrors the platform, e.g. (2, 1, 1) becomes (-2, 1, 1).
        Vector3 to = sidePlatform.localScale + new Vector3(-2 * sidePlatform.localScale.x, 0, 0);
        // The squared threshold of 0.0075 ends the loop within about 0.087 units, after which the
        // scale snaps to the target.
        float trigger = new Vector3(0.05f, 0.05f, 0.05f).sqrMagnitude;

        while ((sidePlatform.localScale - to).sqrMagnitude > trigger)
        {
            sidePlatform.localScale = Vector3.Lerp(sidePlatform.localScale, to, 0.24f);
            yield return null;
        }

        sidePlatform.localScale = to;
    }


    public IEnumerator InitiateMove()
    {
        shift.SetValues();

        // Each frame closes 30% of the remaining gap for both platforms, and the loop exits only
        // when the root reaches the side's start exactly.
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

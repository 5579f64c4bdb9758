/*
 * Swaps the root and side platforms. Move records both start positions and starts a coroutine that
 * eases each platform toward the other's start every frame. Shift disables side-platform physics
 * around the animation, and the controller then tells its listeners a shift finished.
 */
using System.Collections;
using UnityEngine;

public class DefaultShiftState : MonoBehaviour, IShiftState
{

    private Shift shift;
    private Transform rootPlatform;
    private Transform sidePlatform;

    private Vector3 rootPos;
    private Vector3 sidePos;

    public DefaultShiftState()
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
    }

    public IEnumerator InitiateMove()
    {
        shift.SetValues();

        // The loop ends only on exact equality, and each Lerp at 0.3 closes 30% of the gap, e.g.
        // 10 units becomes 7, then 4.9.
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

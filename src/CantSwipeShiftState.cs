/*
 * Shift state whose Move ignores both platforms, so a swipe moves nothing.
 */
using UnityEngine;

public class CantSwipeShiftState : MonoBehaviour, IShiftState
{

    public CantSwipeShiftState()
    {

    }

    public void Move(Transform rootPlatform, Transform sidePlatform)
    {

    }
}

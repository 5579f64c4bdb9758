/*
 * Strategy contract whose Move acts on root and side platform Transforms.
 */
using UnityEngine;

public interface IShiftState
{
    void Move(Transform rootPlatform, Transform sidePlatform);
}

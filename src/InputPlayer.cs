/*
 * Passes horizontal input on to Player and keeps a static flag for whether the player is walking,
 * which the shift input code checks.
 */
using UnityEngine;

public class InputPlayer : MonoBehaviour
{
    public static bool isMoving = false;
    public static void SetInput(int h)
    {
        if(h != 0)
        {
            isMoving = true;
        }
        else
        {
            isMoving = false;
        }
        Player.SetHorizontalInput(h);
    }


    public void HandleInput(int h)
    {
        SetInput(h);
    }
}

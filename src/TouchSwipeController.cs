/*
 * Turns a single-finger swipe into a shift attempt in one of four directions. The touch must
 * begin, move and end while neither a shift nor the player is moving. It must also cover more than
 * 100 pixels before ShiftController.AttemptMove is called.
 */
using UnityEngine;

public class TouchSwipeController : MonoBehaviour
{
    private Vector2 touchOrigin;
    private Vector2 touchEnd;

    private bool hasMoved;
    private bool hasBegan;
    private bool hasEnded;
    
    /// <summary>
    /// Picks a vertical direction when the swipe is steeper than 45 degrees, otherwise a horizontal
    /// one by the sign of x; for example, from (0,0) to (300,100) gives right, and to (100,-300)
    /// gives down.
    /// </summary>
    private Vector2 GetSwipeMovement(Vector2 m0, Vector2 m1)
    {
        if (m1.x > m0.x)
        {
            if (angleBiggerPi4(m0, m1))
            {
                if (m1.y > m0.y)
                {
                    return Vector2.up;
                }
                return -Vector2.up;
            }
            return Vector2.right;
        }
        if (angleBiggerPi4(m0, m1))
        {
            if (m1.y > m0.y)
            {
                return Vector2.up;
            }
            return -Vector2.up;
        }
        return Vector2.left;
    }

    private bool angleBiggerPi4(Vector2 m0, Vector2 m1)
    {
        // m2 is the right-angle corner of the triangle, so opp and adj are simply |dy| and |dx|.
        Vector2 m2 = new Vector2(m1.x, m0.y);
        float opp = Mathf.Abs(m1.y - m2.y);
        float adj = Mathf.Abs(m2.x - m0.x);

        if(opp > adj)
        {
            return true;
        }
        return false;
    }

    void Update()
    {
        if (!ShiftController.getInstance().IsMoving && !InputPlayer.isMoving && Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);

                // Only the touch with finger ID 0 is tracked.
                if (touch.fingerId == 0)
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        touchOrigin = touch.position;
                        hasBegan = true;
                        hasEnded = false;
                    }

                    if (touch.phase == TouchPhase.Moved)
                    {
                        hasMoved = true;
                    }
                    // All three flags are required, so a tap with no movement, or an end with no
                    // recorded begin, does nothing.
                    if (touch.phase == TouchPhase.Ended && hasMoved && hasBegan && !hasEnded)
                    {
                        touchEnd = touch.position;
                        if (DistanceValid(touchOrigin, touchEnd))
                        {
                            ShiftController.getInstance().AttemptMove(GetSwipeMovement(touchOrigin, touchEnd));
                        }
                        // The flags are reset so the next gesture has to begin again.
                        hasMoved = hasBegan = false;
                        hasEnded = true;
                    }
            }                 
        }
    }

    private bool DistanceValid(Vector2 m0, Vector2 m1)
    {
        // 10000 is 100 squared, so the swipe must be longer than 100 pixels.
        if ((m1 - m0).sqrMagnitude > 10000f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}

/*
 * Handles keyboard input. Each frame in which no shift is moving, it passes the horizontal axis to
 * the player. Only while the player stands still does it turn an arrow key release into a shift
 * attempt.
 */
using UnityEngine;

public class StandaloneInput : MonoBehaviour
{
    void Update ()
    {
		if (!ShiftController.getInstance().IsMoving)
        {
            // For keys, GetAxisRaw gives -1, 0 or 1, so the cast keeps the direction.
            int horizontal = (int)Input.GetAxisRaw("Horizontal");

            InputPlayer.SetInput(horizontal);

            // This runs after SetInput, so horizontal input in the same frame blocks shifting; at
            // most one direction is tried per frame.
            if (!InputPlayer.isMoving)
            {
                if (Input.GetKeyUp(KeyCode.UpArrow))
                {
					ShiftController.getInstance().AttemptMove(Vector2.up);
                } 
                else if (Input.GetKeyUp(KeyCode.DownArrow))
                {
					ShiftController.getInstance().AttemptMove(-Vector2.up);
                } 
                else if (Input.GetKeyUp(KeyCode.LeftArrow))
                {
					ShiftController.getInstance().AttemptMove(Vector2.left);
                } 
                else if (Input.GetKeyUp(KeyCode.RightArrow))
                {
					ShiftController.getInstance().AttemptMove(Vector2.right);
                }
            }
        }
	}
}

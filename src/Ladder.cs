using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Ladder : MonoBehaviour
{
	/// <summary>
	/// Static, so every ladder in the scene shares one player body; the last Awake to run sets it.
	/// Each ladder keeps its own climb flag, so only the ladder the player is on moves them.
	/// </summary>
	private static Rigidbody2D playerRb = null;
	private static Transform playerTr;
	private bool canMove;


	public static int input;


	void Awake()
	{
		playerRb = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
		playerTr = playerRb.transform;

	}
	

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.tag == "Player") {
			// Gravity is zeroed while the player overlaps a ladder so they can hang without
			// falling.
			playerRb.gravityScale = 0;
		}
	}

	private void OnTriggerExit2D(Collider2D collider)
	{
		if(collider.tag == "Player") {
			// Leaving a ladder stops climbing on it and restores normal gravity.
			canMove = false;
			playerRb.gravityScale = 1;
		}
	}

	private void OnTriggerStay2D(Collider2D collider) {
		if(collider.tag == "Player"){
			playerRb.gravityScale = 0;
			canMove = true; 
		}
	}
	
	void FixedUpdate() {
		Move(input);
	}

	public void SetInput(int v)
	{
		input = v;
	}

	private void Move(float v)
	{
		// Input is only applied while the player is inside a ladder trigger.
		if(canMove) {
			Vector3 moveVector = new Vector2();
			moveVector.Set(0, v, 0);

			// Lerp at 0.05 moves a twentieth of v per physics step, e.g. v = 1 gives 0.05 units
			// per step.
			playerTr.position = Vector2.Lerp(playerTr.position, playerTr.position + moveVector, 0.05f);
		}
	}
}

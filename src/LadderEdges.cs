/*
 * Turns all edge colliders on this object on when the player enters the trigger and off when the
 * player leaves, ignoring both events while a shift is moving.
 */
using UnityEngine;
using UnityEngine.UI;

public class LadderEdges : MonoBehaviour {
	EdgeCollider2D[] edges;
	void Awake()
	{
		edges = GetComponents<EdgeCollider2D>();
	}
	private void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.tag == "Player" && !ShiftController.getInstance().IsMoving) { 
			foreach(EdgeCollider2D e in edges) {
				e.enabled = true;
			}
		}
	}

	private void OnTriggerExit2D(Collider2D collider)
	{
		if(collider.tag == "Player" && !ShiftController.getInstance().IsMoving) { 
			foreach(EdgeCollider2D e in edges) {
				e.enabled = false;
			}
		}
	}
}

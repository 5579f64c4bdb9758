/*
 * While the player is inside this trigger, the TouchSwipeController on the object named GUI is
 * disabled; leaving the trigger enables it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LadderCantSwipe : MonoBehaviour {
	private TouchSwipeController swipes;
	void Awake()
	{
		swipes = GameObject.Find("GUI").GetComponent<TouchSwipeController>();
	}
	private void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.tag == "Player") { 
			swipes.enabled = false;
		}
	}

	private void OnTriggerExit2D(Collider2D collider)
	{
		if(collider.tag == "Player") { 
			swipes.enabled = true;
		}
	}
}

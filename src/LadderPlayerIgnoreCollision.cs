/*
 * Each frame, lets the player pass through this ladder edge collider while the shared ladder input
 * is non-zero, and restores collision between them when it is zero.
 */
using UnityEngine;

public class LadderPlayerIgnoreCollision : MonoBehaviour {
	EdgeCollider2D ladderCollider;
	Collider2D playerCollider;

	void Awake() {
		ladderCollider = GetComponent<EdgeCollider2D>();
		playerCollider = GameObject.FindGameObjectWithTag ("Player").GetComponent<Collider2D>();

	}
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Ladder.input != 0) {
			Physics2D.IgnoreCollision(playerCollider, ladderCollider, true);
		} else {
			Physics2D.IgnoreCollision(playerCollider, ladderCollider, false);
		}
	}

}

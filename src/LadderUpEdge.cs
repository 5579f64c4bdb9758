/*
 * Keeps the player from rising past a ladder's top when no ladder ground lies above it, clamping
 * the player's x and y to at most this box's center. Each shift recomputes the center and the
 * check.
 */
using UnityEngine;

public class LadderUpEdge : MonoBehaviour, IShiftListener {
	BoxCollider2D edgeBox;
	Player player;
	Vector2 edgeBoxPoint;
	bool isLadderComplete;

	void Awake() {
		edgeBox = transform.GetComponent<BoxCollider2D>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		edgeBoxPoint = edgeBox.bounds.center;
		CheckLadderComplete();
	}

	void Start () {
		ShiftController.getInstance().AddListener(this);
	}
	
	void OnTriggerStay2D(Collider2D collider) {
		if(collider.tag == "Player" && !isLadderComplete && !ShiftController.getInstance().IsMoving) {
			player.transform.position = new Vector2(Mathf.Min(player.transform.position.x, edgeBoxPoint.x), Mathf.Min(player.transform.position.y, edgeBoxPoint.y));
		}
	}

	void CheckLadderComplete()
	{
		// Casts up to 4 units on layer 8 only; the ladder is complete only if the first hit is
		// named groundWithLadder.
		RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.up, 4, 1 << 8);
		if(hit && hit.transform.name == "groundWithLadder") {
			isLadderComplete = true;
		} else {
			isLadderComplete = false;
		}
	}

	public void ShiftOccured()
	{
		edgeBoxPoint = edgeBox.bounds.center;
		CheckLadderComplete();
	}
}

/*
 * Links two teleporters, ufo1 and ufo2, each parented to a platform, and moves the player between
 * them. On a shift notification it gives both the same sprite: inactive if either platform's down
 * side holds a Ufo, active otherwise. Teleport works only while the ShiftController is not moving
 * and neither platform is rotated by 180.
 */
using UnityEngine;

public class UfoManager : MonoBehaviour, IShiftListener {

	public GameObject ufo1;
	public GameObject ufo2;
	public Sprite unactive;
	public Sprite active;
    Transform playerTransform;

	void Awake() {
        playerTransform = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().transform;
	}

	void Start() {
		ShiftController.getInstance().AddListener(this);
	}

	public void ShiftOccured()
	{
		if ((bool)ShiftController.getInstance().SidePlatform == (ufo1.transform.parent || ufo2.transform.parent)) {
			GameObject activeUfo;
			GameObject waitingUfo;
			if (ShiftController.getInstance().SidePlatform == ufo2.transform.parent) {
				activeUfo = ufo2;
				waitingUfo = ufo1;
			} else {
				activeUfo = ufo1;
				waitingUfo = ufo2;
			}

			Platform activePlatform = activeUfo.transform.parent.GetComponent<Platform>();
			Platform waitingPlatform = waitingUfo.transform.parent.GetComponent<Platform>();

			// A teleporter on the down side of either platform shows both as inactive.
			if (activePlatform.downSideHas<Ufo>() || waitingPlatform.downSideHas<Ufo>()) {
				activeUfo.GetComponent<SpriteRenderer>().sprite = unactive;
				waitingUfo.GetComponent<SpriteRenderer>().sprite = unactive;
			} else {
				activeUfo.GetComponent<SpriteRenderer>().sprite = active;
				waitingUfo.GetComponent<SpriteRenderer>().sprite = active;
			}
		}
	}

	public void Teleport() {
        if (!ShiftController.getInstance().IsMoving &&
            !(ufo1.transform.parent.GetComponent<Platform>().rotatedBy180) && 
            !(ufo2.transform.parent.GetComponent<Platform>().rotatedBy180)) {
		    // ufo1 is checked first, so a player touching both teleporters is always sent to ufo2.
		    if (CanTeleportFrom(1)) {
			    playerTransform.position = ufo2.transform.position;
		    } else if (CanTeleportFrom(2)) {
			    playerTransform.position = ufo1.transform.position;
		    }
        }
	}

	bool CanTeleportFrom(short i) {
        GameObject ufo;
        if (i == 1) {
            ufo = ufo1;
        } else {
            ufo = ufo2;
        }
		// Relies on current Collider2D contact, so the player must already overlap the teleporter.
		return ufo.GetComponent<Collider2D>()
			.IsTouching(playerTransform.GetComponent<Collider2D>());
	}
}

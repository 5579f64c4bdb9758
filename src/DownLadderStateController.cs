/*
 * Switches a ladder between its default and rotated child objects after a shift. It subscribes to
 * ShiftController. After a shift, when the root platform's state is ROTATESIDE and the side
 * platform has a RotatedLadderState child, it toggles the active state of both children.
 */
using UnityEngine;

public class DownLadderStateController : MonoBehaviour, IShiftListener
{	
    private GameObject defaultLadderState;
    private GameObject rotatedLadderState;

    void Awake()
    {
		defaultLadderState = transform.FindChild ("DefaultLadderState").gameObject;
		rotatedLadderState = transform.FindChild ("RotatedLadderState").gameObject;
    }

	void Start()
	{
		ShiftController.getInstance().AddListener(this);
	}

	public void ShiftOccured()
	{
		Transform sidePlatformLadderChild = ShiftController.getInstance().SidePlatform.FindChild ("RotatedLadderState");

		if (ShiftController.getInstance().RootPlatform.GetComponent<Platform> ().shiftState == Platform.ShiftState.ROTATESIDE
			&& sidePlatformLadderChild != null)
		{
			// Each qualifying shift flips both children, so two such shifts bring the ladder back
			// to its first state.
			defaultLadderState.SetActive (!defaultLadderState.activeSelf);
			rotatedLadderState.SetActive (!rotatedLadderState.activeSelf);
		}

	}
}

/*
 * Gives each platform an inspector-chosen shift state and maps it to one of five shift-state
 * components on the object tagged ShiftSystem. These references are static and shared, and every
 * platform's Awake reassigns the same values. downSideHas box-casts the collider's size one unit
 * down and reports whether any hit is a direct child carrying component T.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{

	public enum ShiftState { DEFAULT, CANTSWIPE, ROTATESIDE, REFLECTSIDE, REFLECTROTATESIDE };
	public Platform.ShiftState shiftState;
	public bool rotatedBy180;
	
	GameObject shiftSystem;
	public static DefaultShiftState defaultShiftState;
	public static RotationShiftState rotateShiftState;
	public static CantSwipeShiftState cantSwipeShiftState;
	public static ReflectionShiftState reflectShiftState;
	public static ReflectRotateShiftState reflectRotateShiftState;
	
	void Awake()
	{
		shiftSystem = GameObject.FindGameObjectWithTag("ShiftSystem");
		defaultShiftState = shiftSystem.GetComponent<DefaultShiftState>();
		cantSwipeShiftState = shiftSystem.GetComponent<CantSwipeShiftState>();
		rotateShiftState = shiftSystem.GetComponent<RotationShiftState>();
		reflectShiftState = shiftSystem.GetComponent<ReflectionShiftState>();
		reflectRotateShiftState = shiftSystem.GetComponent<ReflectRotateShiftState>();
	}

	public IShiftState getState()
	{
		switch(shiftState) {
		case ShiftState.DEFAULT:
			return defaultShiftState;
		case ShiftState.CANTSWIPE:
			return cantSwipeShiftState;
		case ShiftState.ROTATESIDE:
			return rotateShiftState;
		case ShiftState.REFLECTSIDE:
			return reflectShiftState;
		case ShiftState.REFLECTROTATESIDE:
			return reflectRotateShiftState;
		default:
			// Reached only by an enum value outside the five named states, which returns null.
			return null;
		}
	}

	public bool downSideHas<T>()
	{
		RaycastHit2D[] hits = Physics2D.BoxCastAll(transform.position, gameObject.GetComponent<Collider2D>().bounds.size, 0, Vector2.down, 1);
		foreach(RaycastHit2D hit in hits) {
			if(hit.transform.GetComponent<T>() != null && hit.transform.parent == transform) {
				return true;
			}
		}
		return false;
	}

}

/*
 * Base for physics objects taking part in shifts. On a collision while no shift moves, the object
 * joins the controller's moved set; landing on an unparented Platform within 0.5 units of either
 * edge also adds it to the at-risk set and starts listening until its x lies strictly between the
 * edges. That trigger, or leaving the platform, removes it again. Subclasses extend through the MO
 * virtual methods, run after the base handling.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class MovingObject : ActionListener
{
	Collider2D newPlatformCollider = null;

	#region Platform Handler
	public virtual void OnMOCollisionEnter2D(Collision2D collision) { }
	public virtual void OnMOCollisionExit2D(Collision2D collision) { }
	#endregion

	#region Awake
	public virtual void MOAwake () { }
	void Awake() 
	{
		MOAwake();
	}

	#endregion

	#region Collisions
	public void OnCollisionEnter2D(Collision2D collision)
	{
		if(!ShiftController.getInstance().IsMoving) {
			ShiftController.getInstance().movedObjects.Add(transform);
			Transform p = collision.collider.transform.parent;
			if(!p && collision.transform.tag == "Platform") {
				CancelListener();
				newPlatformCollider = collision.collider;
				// With platform edges at x 2 and 6, an object at 5.7 is at risk; one at 4 is not.
				if(Mathf.Abs(transform.position.x - newPlatformCollider.bounds.max.x) < 0.5f || Mathf.Abs(transform.position.x - newPlatformCollider.bounds.min.x) < 0.5f) {
					ShiftController.getInstance().objectsAtRisk.Add(transform);
					StartListener();
				}
			}
		}
		OnMOCollisionEnter2D(collision);
	}

	public void OnCollisionExit2D(Collision2D collision)
	{
		if(collision.collider == newPlatformCollider) {
			CancelListener();
			ShiftController.getInstance().objectsAtRisk.Remove(transform);
			newPlatformCollider = null;
		}
		OnMOCollisionExit2D(collision);
	}
	#endregion

	#region Utility
	public bool isWithin(float point, float a, float b)
	{
		if ( (point > a && point < b) || (point > b && point < a)) {
			return true;
		}
		return false;
	}
	#endregion


	#region Action listener
	public sealed override void OnEventTriggerAction()
	{
		CancelListener();
		ShiftController.getInstance().objectsAtRisk.Remove(transform);
		newPlatformCollider = null;
	}

	public sealed override bool EventTrigger()
	{
		// isWithin is strict and order-free, so an x exactly on an edge does not fire.
		return isWithin(transform.position.x, newPlatformCollider.bounds.max.x, newPlatformCollider.bounds.min.x);
	}
	#endregion
}

/*
 * Polls a condition defined by a subclass at a fixed interval once StartListener is called, and
 * runs the subclass's action each time the condition holds, until CancelListener stops it.
 */
using UnityEngine;

public abstract class ActionListener : MonoBehaviour
{
    public void StartListener()
    {
        InvokeRepeating ("Listener", 0, Time.deltaTime);
    }

    private void Listener()
    {
        if (EventTrigger ())
        {
            OnEventTriggerAction ();
        }
    }

    public abstract void OnEventTriggerAction();
    public abstract bool EventTrigger();

    public void CancelListener()
    {
        CancelInvoke ("Listener");
    }
}

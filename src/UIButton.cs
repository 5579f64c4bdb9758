/*
 * Gives a UI element a press effect: pointer down scales it by pressScale and pointer up by the
 * inverse, so the size returns to its starting value after each press. When buttonClickSound is
 * set, a click also plays AudioController's click sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButton : MonoBehaviour
{
    private EventTrigger trigger;

    public float pressScale;
    private float reverseScale;

    public bool buttonClickSound;

    private AudioSource audioSource;

    void Awake()
    {
        // An existing EventTrigger is reused so that entries from other scripts share one
        // component.
        trigger = gameObject.GetComponent<EventTrigger>();
        if (!trigger)
        {
            trigger = gameObject.AddComponent<EventTrigger>();
        }

        // For example, pressScale 0.9 gives about 1.11, which restores the original scale; a
        // pressScale of 0 would make this infinite.
        reverseScale = 1 / pressScale;
    }

    void Start()
    {
        EventTrigger.Entry down = new EventTrigger.Entry();
        down.eventID = EventTriggerType.PointerDown;
        down.callback.AddListener((eventData) => { Scale(pressScale); });

        EventTrigger.Entry up = new EventTrigger.Entry();
        up.eventID = EventTriggerType.PointerUp;
        up.callback.AddListener((eventData) => { Scale(reverseScale); });

		if (buttonClickSound)
        {
			EventTrigger.Entry sound = new EventTrigger.Entry();
			sound.eventID = EventTriggerType.PointerClick;
			sound.callback.AddListener((eventData) => {
                AudioController.getInstance().PlayClick();});

			trigger.triggers.Add(sound);
		}

        trigger.triggers.Add(down);
		trigger.triggers.Add(up);
    }

    private void Scale(float coef)
    {
        // The scale is multiplied, not set, so it returns to its original size only when down and
        // up arrive in pairs.
        transform.localScale *= coef;
    }
}

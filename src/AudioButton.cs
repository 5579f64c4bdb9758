/*
 * Works as the sound toggle button. It shows the sprite that matches AudioController's state. On
 * pointer release it flips the state, saves it under the "Sound" key (0 for off, 1 for on) and
 * swaps the sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AudioButton : MonoBehaviour {

    private Image image;
    private EventTrigger trigger;
    public Sprite soundOnImage;
    public Sprite soundOffImage;

    void Awake()
    {
        image = GetComponent<Image>();
		// A new EventTrigger is always added here; any trigger already on the object is not
		// reused.
		trigger = gameObject.AddComponent<EventTrigger>();
    }
    
    void Start()
    {
        if (AudioController.getInstance().off == true)
        {
            image.sprite = soundOffImage;
        }
        else
        {
            image.sprite = soundOnImage;
        }

        EventTrigger.Entry entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerUp;
		entry.callback.AddListener ((eventData) => { 
			// The controller's state is read at each release, so a change made elsewhere is
			// respected.
			if (AudioController.getInstance().off)
			{
				On();
			}
			else
			{
				Off();
			}
			
		});
		trigger.triggers.Add(entry);
	}
    
    void Off()
    {  
        PlayerPrefs.SetInt("Sound", 0);
        AudioController.getInstance().Off();
        image.sprite = soundOffImage;
    }

    void On()
    {
        PlayerPrefs.SetInt("Sound", 1);
        AudioController.getInstance().On();
        image.sprite = soundOnImage;
    }

    void Update () {
        
    }	
}

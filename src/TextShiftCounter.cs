/*
 * Shows shifts used against the limit as "current / limit" and listens to ShiftCounter for
 * changes. When the count reaches the limit exactly, the text turns red and blinks until
 * TextStopBlinking restores the original colour and visibility.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TextShiftCounter : MonoBehaviour, IShiftCounterListener {

    private Text shiftCounterText;
    private ShiftLimit shiftLimit;
    private Color originColor;

	void Awake ()
    {
        shiftCounterText = GetComponent<Text>();
        shiftLimit = GameObject.FindGameObjectWithTag("ShiftSystem").GetComponent<ShiftLimit>();
	}
	
	void Start ()
    {
        // Stored before any blinking starts so that TextStopBlinking can restore it.
        originColor = shiftCounterText.color;
        shiftCounterText.text = (ShiftCounter.getInstance().currentShifts + " / " + shiftLimit.shiftLimit);
        ShiftCounter.getInstance().AddListener(this);
	}

    public void ShiftCountChanged()
    {
        shiftCounterText.text = (ShiftCounter.getInstance().currentShifts + " / " + shiftLimit.shiftLimit);

        // Only exact equality triggers the blink; for example, with a limit of 10 it starts when
        // the count becomes 10.
        if(ShiftCounter.getInstance().currentShifts == shiftLimit.shiftLimit)
        {
            StartCoroutine("TextStartBlinking");
        }
    }

    IEnumerator TextStartBlinking()
    {
        shiftCounterText.color = Color.red;

        while (true)
        {
            // Each half of the blink lasts 25 times the current frame time, about 0.42 s at 60
            // fps.
            yield return new WaitForSeconds(25 * Time.deltaTime);
            shiftCounterText.enabled = false;

            yield return new WaitForSeconds(25 * Time.deltaTime);
            shiftCounterText.enabled = true;

            yield return null;
        }
    }

    public void TextStopBlinking()
    {
        shiftCounterText.color = originColor;
        // Stopping by name works because the coroutine was started by name.
        StopCoroutine("TextStartBlinking");
        shiftCounterText.enabled = true;
    }
}

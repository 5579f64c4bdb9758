/*
 * Warns through the timer Text when RoundTimer falls below 16: the text turns red and blinks in
 * Warn. The inRed flag keeps Warn from starting again each frame. If time rises above 16, the
 * blinking stops and the original color is restored.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TimerEffects : MonoBehaviour {
    Text text;
    bool inRed;
    Color originColor;

    void Awake() {
        text = GetComponent<Text>();
        originColor = text.color;
    }

    void Update() {
        if (inRed == true && RoundTimer.currentTime > 16) {
            StopAllCoroutines();
            text.enabled = true;
            text.color = originColor;
            inRed = false;
        }
        if (inRed == false && RoundTimer.currentTime < 16) {
            StartCoroutine("Warn");
        }
    }

    /// <summary>
    /// Makes sure the text is not left hidden or red when the object is disabled mid-blink.
    /// </summary>
    void OnDisable() {
        StopAllCoroutines();
        text.enabled = true;
        text.color = originColor;
        inRed = false;
    }

    IEnumerator Warn() {
        inRed = true;
        text.color = Color.red;
        while(RoundTimer.currentTime > 0) {
            // Each half-blink waits 25 frames' worth of the current frame time, about 0.42 s at 60
            // fps.
            yield return new WaitForSeconds(25 * Time.deltaTime);
            text.enabled = false;
            yield return new WaitForSeconds(25 * Time.deltaTime);
            text.enabled = true;
            yield return null;
        }
        // After time reaches zero, one last hide-and-show runs and the text ends visible and red.
        yield return new WaitForSeconds(25 * Time.deltaTime);
        text.enabled = false;
        yield return new WaitForSeconds(25 * Time.deltaTime);
        text.enabled = true;
        yield return null;
    }
}

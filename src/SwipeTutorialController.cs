/*
 * Slides the swipe hint STC up from below to the origin on a level's first play, and destroys it
 * at the first shift notification. A PlayerPrefs key "TutoShowed" plus the level index records
 * that the hint was seen, so on later enables the hint is removed at once. After a shift it can
 * also open the ShiftCounterTutorialController on the same object.
 */
using UnityEngine;
using System.Collections;

public class SwipeTutorialController : MonoBehaviour, IShiftListener {

    private Vector3 from;
    public Transform STC;
    public bool shiftCounterTuto = true;

    void Start() {
        from = new Vector2(0, -3.1f);
        STC.position = from;
        if (!PlayerPrefs.HasKey("TutoShowed" + Application.loadedLevel)) 
        {
            ShiftController.getInstance().AddListener(this);
            StartCoroutine("Animate");
        }
    }

    public void ShiftOccured()
    {
        if (STC) {
            Destroy(STC.gameObject);
            PlayerPrefs.SetInt("TutoShowed" + Application.loadedLevel, 1);
        }
        if (shiftCounterTuto)
            transform.GetComponent<ShiftCounterTutorialController>().Show();
    }

    void OnEnable() {
        if (!PlayerPrefs.HasKey("TutoShowed" + Application.loadedLevel))
            STC.position = Vector2.zero;
        else if (STC)
            Destroy(STC.gameObject);
    }

    IEnumerator Animate() {
        // Each frame covers 10*deltaTime of the remaining gap, which never reaches zero exactly,
        // so the loop stops within about 0.02 units (squared 0.0004) and snaps.
        while ((STC.position - Vector3.zero).sqrMagnitude > 0.0004f) {
            STC.position = Vector2.Lerp(STC.position, Vector2.zero, 10 * Time.deltaTime);
            yield return null;
        }
        STC.position = Vector2.zero;
    }
}

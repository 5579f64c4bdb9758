using UnityEngine;
using System.Collections;

/// <summary>
/// Slides a tutorial hint onto the screen, then waits for a touch in the top-left area.
/// </summary>
public class ShiftCounterTutorialController : ActionListener {

    private Vector3 from;
    public Transform SCTC;
    private Touch touch;

    void Awake() {
        from = new Vector2(-1.5f, 0);
        SCTC.position = from;
        SCTC.gameObject.SetActive(false);
    }

    public void Show() {
        if (SCTC != null) {
            SCTC.gameObject.SetActive(true);
            StartCoroutine("Animate");
        }
    }

    IEnumerator Animate() {
        while ((SCTC.position - Vector3.zero).sqrMagnitude > 0.0005f)
        {
            SCTC.position = Vector2.Lerp(SCTC.position, Vector2.zero, 10 * Time.deltaTime);
            yield return null;
        }
        // The touch kept during the slide is dropped and the listener starts only after the slide
        // ends, so early touches do not close the hint.
        touch = new Touch();
        StartListener();
    }

    public override void OnEventTriggerAction()
    {
        CancelListener();
        Destroy(SCTC.gameObject);
    }

    private void Update()
    {
        if (Input.touchCount > 0)
            touch = Input.GetTouch(0);
    }

    public override bool EventTrigger()
    {
        // Hit area in world units: above y 2.23 and left of x -3.
        return Camera.main.ScreenToWorldPoint(touch.position).y > 2.23f && Camera.main.ScreenToWorldPoint(touch.position).x < -3f;
    }
}

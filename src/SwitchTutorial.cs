/*
 * Shows a hint sprite while the player is inside this object's trigger. Awake builds a hidden
 * sprite object at teacherPosition, scaled and turned 90 degrees, and the trigger callbacks show
 * and hide it for colliders tagged Player.
 */
using UnityEngine;

public class SwitchTutorial : MonoBehaviour
{

    GameObject teacher;
    public Sprite teacherSprite;
    public Vector2 teacherPosition;

    void Awake()
    {
        teacher = new GameObject("SwitchTeacher");
        teacher.AddComponent<SpriteRenderer>().sprite = teacherSprite;
        teacher.transform.position = teacherPosition;
        // The Vector2 converts with z 0, giving a scale of (0.4, 0.4, 0).
        teacher.transform.localScale = 0.4f * Vector2.one;
        teacher.transform.localEulerAngles = new Vector3(0,0,90);
        teacher.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.tag == "Player")
        {
            teacher.SetActive(true);

        }
    }
    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            teacher.SetActive(false);
        }
    }
}

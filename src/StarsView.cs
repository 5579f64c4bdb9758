/*
 * Shows one star threshold from StarSystem as a label. Start writes the limit matching the star
 * field into the template Text, then spawns a copy of the template beside this object under the
 * same parent.
 */
using UnityEngine;
using UnityEngine.UI;


public class StarsView : MonoBehaviour
{
    public Star star;
    public Font textFont;
    public GameObject textGameObject;

    private Text text;

    public enum Star
    {
        FIRST,
        SECOND,
        THIRD,
        MEDAL
    };

    void Awake()
    {
        text = textGameObject.GetComponent<Text>();
    }

    void Start()
    {
        switch (star)
        {
            case Star.FIRST:
                text.text = StarSystem.getInstance().oneStarMaxShifts.ToString();
                break;
            case Star.SECOND:
                text.text = StarSystem.getInstance().twoStartsMaxShifts.ToString();
                break;
            case Star.THIRD:
                text.text = StarSystem.getInstance().threeStartsMaxShifts.ToString();
                break;
            case Star.MEDAL:
                text.text = StarSystem.getInstance().medalMaxShifts.ToString();
                break;

        }
        Vector3 pos = transform.position;
        // Two-digit labels move 0.05 left and single digits 0.06 right, since subtracting a left
        // vector moves right. E.g. 12 gives x - 0.05, and 7 gives x + 0.06.
        int x = int.Parse(text.text);
        if (x > 9)
        {
            pos = pos + 0.05f * Vector3.left;
        }
        else
        {
            pos = pos - 0.06f * Vector3.left;
        }
       
        // The template's own Text also keeps the new value.
        GameObject o = Instantiate(textGameObject, pos, Quaternion.identity) as GameObject;
        o.transform.SetParent(transform.parent);
    }
}

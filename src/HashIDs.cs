/*
 * Converts the Animator parameter names into integer IDs once in Awake. Other scripts read these
 * IDs to drive their animators instead of passing strings. The fields stay 0 until this Awake has
 * run.
 */
using UnityEngine;

public class HashIDs : MonoBehaviour
{
    [HideInInspector]
    public int lightsAnimate;
    [HideInInspector]
    public int doorsAnimate;
    [HideInInspector]
    public int buttonPressed;
    [HideInInspector]
    public int switchTurned;
    [HideInInspector]
    public int playerAction;
    [HideInInspector]
    public int playerRun;
    [HideInInspector]
    public int lavaActivated;
    
    void Awake()
    {
        lightsAnimate = Animator.StringToHash("lightsAnimate");
        doorsAnimate = Animator.StringToHash("doorsAnimate");
        buttonPressed = Animator.StringToHash("buttonPressed");
        switchTurned = Animator.StringToHash("switchTurned");
        playerAction = Animator.StringToHash("playerAction");
        playerRun = Animator.StringToHash("playerRun");
        lavaActivated = Animator.StringToHash("lavaActivated");
    }
}

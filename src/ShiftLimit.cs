/*
 * Ends swiping once the shift count reaches shiftLimit. It collects every object tagged Platform
 * at wake and listens to ShiftCounter. At the limit it marks each platform CANTSWIPE and sets the
 * controller's state to the shared no-op state.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShiftLimit : MonoBehaviour, IShiftCounterListener
{
    public int shiftLimit;
    private LinkedList<Platform> allPlatforms;

    void Awake()
    {
        allPlatforms = new LinkedList<Platform>();

        GameObject[] platforms = GameObject.FindGameObjectsWithTag("Platform");

        for(int i = 0; i < platforms.Length; i++)
        {
            allPlatforms.AddLast(platforms[i].GetComponent<Platform>());
        }


    }

    void Start()
    {
        ShiftCounter.getInstance().AddListener(this);
    }
    
    public void ShiftCountChanged()
    {
        // The count is at least 1 here, so a limit of 0 or below never triggers, and equality
        // switches exactly once.
        if (ShiftCounter.getInstance().currentShifts == shiftLimit)
        {
            foreach(Platform p in allPlatforms)
            {
                p.shiftState = Platform.ShiftState.CANTSWIPE;
            }
            // The controller's current state is replaced too, because it was already taken from
            // the root platform.
            ShiftController.getInstance().State = Platform.cantSwipeShiftState;
        }
    }

}

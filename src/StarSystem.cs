/*
 * Holds a level's shift limits for one, two and three stars and for the medal. Each level scene
 * keeps one on its ShiftSystem object; getInstance gives the current scene's one.
 */
using UnityEngine;

public class StarSystem : MonoBehaviour
{
    private static StarSystem instance;

    public int oneStarMaxShifts;
    public int twoStartsMaxShifts;
    public int threeStartsMaxShifts;
    public int medalMaxShifts;
    public bool useMedal;

    void Awake()
    {
        instance = this;
    }

    public static StarSystem getInstance()
    {
        return instance;
    }
}

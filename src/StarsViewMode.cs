/*
 * Activates the medal or no-medal layout in Awake according to StarSystem's useMedal, and
 * deactivates neither.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsViewMode : MonoBehaviour
{
    public GameObject noMedal;
    public GameObject withMedal;

    void Awake()
    {
        if (StarSystem.getInstance().useMedal)
        {
            withMedal.SetActive(true);
        }
        else
        {
            noMedal.SetActive(true);
        }
    }
}

/*
 * Loads five prefabs from Resources into static fields on Awake, skipping any already set, so
 * later scenes reuse them; a missing asset leaves its field null and is tried again at the next
 * Awake.
 */
using UnityEngine;

public class ResourcesLoader : MonoBehaviour {
	public static GameObject fillStar;
	public static GameObject emptyStar;
	public static GameObject medal;
	public static GameObject unlockIcon;
	public static GameObject conditionsText;
	void Awake () {
		if(!fillStar) {
			fillStar = Resources.Load("fillStar") as GameObject;
		}
		if(!medal) {
			medal = Resources.Load("medal") as GameObject;
		}
		if(!emptyStar) {
			emptyStar = Resources.Load("emptyStar") as GameObject;
		}
		if(!unlockIcon) {
			unlockIcon = Resources.Load ("unlockIcon") as GameObject;
		}
		if (!conditionsText) {
			conditionsText = Resources.Load ("ConditionsText") as GameObject;
		}
	}

}

/*
 * Per-level settings (time limit, round count, index) on a scene component, found lazily through
 * instance and cached.
 */
using UnityEngine;

public class TimeTrialLevelSettings : MonoBehaviour {

	static TimeTrialLevelSettings _instance = null;

	public int levelTimeLimit;
	public int levelRounds;
	public int levelIndex;

	public static TimeTrialLevelSettings instance
	{
		get {
			if (!_instance)
				_instance = FindObjectOfType(typeof(TimeTrialLevelSettings)) as TimeTrialLevelSettings;
			return _instance;
		}
	}
}

/*
 * Runs a time-trial round. Awake shuffles every Platform-tagged object and starts or resumes the
 * static RoundTimer with the level's limit. Update watches the timer and, once only thanks to
 * timeExpired, pauses it and puts all platforms and the ShiftController into the can't-swipe
 * state. Progress lives in static TimeTrialLevelData, so it survives scene reloads: RoundCompleted
 * reloads for the next round or adds the completion dialog, while Restart and LevelSelect clear
 * data, shuffle and timer first.
 */
using UnityEngine;

public class TimeTrialController : MonoBehaviour {

	[HideInInspector] public bool timeExpired = false;

	[HideInInspector] GameObject[] allPlatforms;
	Platform[] platformComps;

	static TimeTrialController _instance = null;

	public static TimeTrialController instance
	{
		get {
			if (!_instance)
				_instance = FindObjectOfType(typeof(TimeTrialController)) as TimeTrialController;
			return _instance;
		}
	}

	void Awake() {
		StartShuffle();
		StartTimer();
	}

	void StartShuffle() {
		allPlatforms = GameObject.FindGameObjectsWithTag("Platform");
		platformComps = new Platform[allPlatforms.Length];
		for (int i = 0; i < allPlatforms.Length; i++) {
			platformComps[i] = allPlatforms[i].GetComponent<Platform>();
		}

		Vector2[] originalPositions = new Vector2[allPlatforms.Length];
		for (int i = 0; i < allPlatforms.Length; i++) {
			originalPositions[i] = allPlatforms[i].transform.position;
		}

		// Only positions are permuted; each platform takes the entry at its own index, so the set
		// of occupied spots is unchanged.
		originalPositions = ShufflePlatforms.Shuffle(originalPositions);
		for (int i = 0; i < allPlatforms.Length; i++) {
			allPlatforms[i].transform.position = originalPositions[i];
		}
	}

	void StartTimer() {
		// The timer is static, so after a scene reload a started timer is resumed rather than
		// given a fresh limit.
		if (RoundTimer.started) {
			RoundTimer.Resume();
		} else {
			RoundTimer.Start(TimeTrialLevelSettings.instance.levelTimeLimit);
		}
	}

	void Update() {
		if (!timeExpired && RoundTimer.currentTime <= 0) {
			TimeExpired();
		}
	}

	void TimeExpired() {
		RoundTimer.Pause();
		timeExpired = true;

		foreach(Platform platform in platformComps) {
			platform.shiftState = Platform.ShiftState.CANTSWIPE;
		}
		ShiftController.getInstance().State = Platform.cantSwipeShiftState;
	}

	public void Restart() {
		TimeTrialLevelData.Reset();
		RoundTimer.Reset(TimeTrialLevelSettings.instance.levelTimeLimit);
		ShufflePlatforms.Reset();
		Application.LoadLevel(Application.loadedLevel);
	}

	public void LevelSelect() {
		TimeTrialLevelData.Reset();
		ShufflePlatforms.Reset();
		RoundTimer.Reset(TimeTrialLevelSettings.instance.levelTimeLimit);
		LoadLevelSelectionScene();
	}

	public void RoundCompleted() {
		RoundTimer.Pause();
		TimeTrialLevelData.currentRound++;
		TimeTrialLevelData.finishedRounds++;

		// With levelRounds 3, the third completed round makes finishedRounds 3 and opens the
		// dialog instead of reloading.
		if (TimeTrialLevelData.finishedRounds >= TimeTrialLevelSettings.instance.levelRounds) {
			LoadLevelCompleteDialog();
		} else {
			Application.LoadLevel(Application.loadedLevel);
		}
	}

	public void Pause() {
		RoundTimer.Pause();
	}

	public void Resume() {
		RoundTimer.Resume();
	}

	public void LoadLevelCompleteDialog() {
		Application.LoadLevelAdditive("TTLevelCompleteDialog");
	}

	public void LoadPauseDialog() {
		Application.LoadLevelAdditive("TTPauseDialog");
	}

	public void LoadLevelSelectionScene() {
		Application.LoadLevel("TTLevelSelectionScene");
	}
}

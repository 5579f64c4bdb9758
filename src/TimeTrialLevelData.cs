/// <summary>
/// Static round progress that persists across scene loads until Reset restores defaults.
/// </summary>
public static class TimeTrialLevelData {
	public static int currentRound = 1;
	public static int finishedRounds = 0;
	public static bool extraTimeUsed = false;
	public static int symmetried = 0;

	public static void Reset() {
		currentRound = 1;
		finishedRounds = 0;
		extraTimeUsed = false;
		symmetried = 0;
	}
}

/*
 * The time trial clock: counts a round's seconds down from the level's limit on the engine's
 * scaled clock. Pause keeps the time left, Resume goes on from there, Reset sets it back.
 */
using UnityEngine;

public static class RoundTimer
{
    public static bool started = false;
    private static bool running = false;
    private static float timeLeft;
    private static float runningSince;

    /// <summary>
    /// Seconds left, never below 0.
    /// </summary>
    public static float currentTime
    {
        get
        {
            float left = running ? timeLeft - (Time.time - runningSince) : timeLeft;
            return Mathf.Max(left, 0);
        }
    }

    public static void Start(int limit)
    {
        started = true;
        running = false;
        timeLeft = limit;
        Resume();
    }

    public static void Pause()
    {
        timeLeft = currentTime;
        running = false;
    }

    public static void Resume()
    {
        if (!running)
        {
            runningSince = Time.time;
            running = true;
        }
    }

    public static void Reset(int limit)
    {
        started = false;
        running = false;
        timeLeft = limit;
    }
}

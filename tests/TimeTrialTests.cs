/*
 * Checks the time-trial mode on level 21: the round timer, rounds that rearrange the three
 * platforms, pausing, completion through the dialog scene, timeout locking and restart.
 * TimeTrialScene builds three platforms, an exit that needs no key, settings with a time limit of
 * 20 and 3 rounds, the controller and a timer text. The tests read the static RoundTimer and
 * TimeTrialLevelData state between steps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TimeTrialTests : EngineTest
{
    const int TimeTrialLevel = 21;

    static void TimeTrialScene()
    {
        LevelBasics();
        SceneBuilder.Platform("A", 3, 0);
        SceneBuilder.Platform("B", 6, 0);
        SceneBuilder.Exit(SceneBuilder.Platform("C", 9, 0), 0).requireKey = false;
        GameObject timeTrial = SceneBuilder.New("TimeTrial", 0, 0);
        TimeTrialLevelSettings settings = timeTrial.AddComponent<TimeTrialLevelSettings>();
        settings.levelTimeLimit = 20;
        settings.levelRounds = 3;
        timeTrial.AddComponent<TimeTrialController>();
        GameObject timer = SceneBuilder.New("Timer", 0, 0, GameObject.Find("GUI"));
        timer.AddComponent<Text>();
        timer.AddComponent<TimerEffects>();
    }

    /// <summary>
    /// The platforms' x positions, after checking that they are the scene's own three.
    /// </summary>
    static string Layout()
    {
        // The string is joined before sorting, so it keeps the A, B, C order; the sorted array
        // only checks that the x values are still 3, 6 and 9. The returned layout therefore tells
        // rounds apart by arrangement.
        float[] xs = new float[3];
        for (int i = 0; i < 3; i++)
            xs[i] = GameObject.Find("ABC".Substring(i, 1)).transform.position.x;
        string layout = string.Join(" ", xs);
        System.Array.Sort(xs);
        Assert.Equal(new float[] { 3, 6, 9 }, xs);
        return layout;
    }

    [Fact]
    public void TimeTrial()
    {
        Scenes.Register(41, "TTLevelCompleteDialog", () => SceneBuilder.New("TTDialog", 0, 0));
        Open(TimeTrialScene, TimeTrialLevel);
        // Each distinct layout string is collected; three entries at the end mean each round used
        // a different arrangement.
        HashSet<string> layouts = new HashSet<string> { Layout() };
        Engine.Step(49);
        Assert.Equal(19, RoundTimer.currentTime, 3);

        Transform exit = GameObject.FindWithTag("Exit").transform;
        // Moving the player onto the exit finishes the round. The timer should hold its value
        // until finishedRounds becomes non-zero, then resume, losing 0.2 over the next 10 frames.
        GameObject.FindWithTag("Player").transform.position = exit.position;
        Engine.Step(30);
        float paused = RoundTimer.currentTime;
        while (TimeTrialLevelData.finishedRounds == 0)
            Engine.Step();
        Assert.Equal(paused, RoundTimer.currentTime);
        layouts.Add(Layout());
        Engine.Step(10);
        Assert.Equal(paused - 0.2f, RoundTimer.currentTime, 3);

        // While paused, the timer keeps the same value over 10 frames.
        TimeTrialController.instance.Pause();
        Engine.Step(10);
        Assert.Equal(paused - 0.2f, RoundTimer.currentTime, 3);
        TimeTrialController.instance.Resume();
        // The first LevelCompleted call starts another round without the dialog; only the second
        // shows TTDialog, and the loaded level stays 21.
        GameManager.getInstance().LevelCompleted();
        Engine.Step();
        layouts.Add(Layout());
        Assert.Equal(3, layouts.Count);
        Assert.Null(GameObject.Find("TTDialog"));
        GameManager.getInstance().LevelCompleted();
        Engine.Step();
        Assert.NotNull(GameObject.Find("TTDialog"));
        Assert.Equal(TimeTrialLevel, Application.loadedLevel);

        Scenes.Register(42, "TTLevelSelectionScene", () => SceneBuilder.New("TTMap", 0, 0));
        // Level select loads scene 42 and clears the static controller instance.
        TimeTrialController.instance.LevelSelect();
        Engine.Step();
        Assert.NotNull(GameObject.Find("TTMap"));
        Assert.Null(TimeTrialController.instance);
    }

    [Fact]
    public void TimerWarnsRunsOutAndRestartsAfresh()
    {
        Open(TimeTrialScene, TimeTrialLevel);
        Text timer = GameObject.Find("Timer").GetComponent<Text>();
        // The timer text is not red after 150 frames but is after 60 more. After 800 further
        // frames the time is 0, every platform is CANTSWIPE, and the shift controller holds the
        // shared cantSwipeShiftState object.
        Engine.Step(150);
        Assert.NotEqual(Color.red, timer.color);
        Engine.Step(60);
        Assert.Equal(Color.red, timer.color);

        Engine.Step(800);
        Assert.Equal(0, RoundTimer.currentTime);
        foreach (GameObject platform in GameObject.FindGameObjectsWithTag("Platform"))
            Assert.Equal(Platform.ShiftState.CANTSWIPE, platform.GetComponent<Platform>().shiftState);
        Assert.Same(Platform.cantSwipeShiftState, ShiftController.getInstance().State);

        // Restart sets A back to DEFAULT, the timer to 20 and the round number to 1.
        TimeTrialController.instance.Restart();
        Engine.Step();
        Assert.Equal(Platform.ShiftState.DEFAULT, GameObject.Find("A").GetComponent<Platform>().shiftState);
        Assert.Equal(20, RoundTimer.currentTime, 3);
        Assert.Equal(1, TimeTrialLevelData.currentRound);
    }
}

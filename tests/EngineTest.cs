using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh engine and fresh static game state, and fails it when a script
/// threw.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        Engine.Reset();
        InputPlayer.SetInput(0);
        Ladder.input = 0;
        PlayerTeleport.isUnlocked = false;
        TimeTrialLevelData.Reset();
        RoundTimer.Reset(0);
        ShufflePlatforms.Reset();
    }

    /// <summary>
    /// Registers a scene built by the given method under that build index, loads it and runs its
    /// first frame.
    /// </summary>
    protected static void Open(Action build, int index = SceneBuilder.Level)
    {
        Scenes.Register(index, "Scene" + index, build);
        Engine.Open(index);
        Engine.Step();
    }

    /// <summary>
    /// What every level holds: a GameController, a ShiftSystem, the player at (0, 1), a GUI and a
    /// camera.
    /// </summary>
    protected static void LevelBasics(int shiftLimit = 10)
    {
        SceneBuilder.GameController();
        SceneBuilder.ShiftSystem(shiftLimit);
        SceneBuilder.Player(0, 1);
        SceneBuilder.Gui();
        SceneBuilder.Camera();
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    /// <summary>
    /// Moves the named object to (x, y) and runs a frame, as a drag by the player would.
    /// </summary>
    protected static void Drag(string name, float x, float y)
    {
        Find(name).transform.position = new Vector2(x, y);
        Engine.Step();
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).sqrMagnitude < 1e-4f, "expected " + expected + ", got " + actual);
    }

    public void Dispose()
    {
        Assert.Empty(Engine.errors);
    }
}

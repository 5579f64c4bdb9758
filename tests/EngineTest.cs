using System;
using UnityEngine;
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

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).sqrMagnitude < 1e-4f, "expected " + expected + ", got " + actual);
    }

    public void Dispose()
    {
        Assert.Empty(Engine.errors);
    }
}

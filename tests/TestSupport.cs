using System;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's singletons are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts every test on an empty engine, and runs frames of it.</summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        PlayerLoop.Reset();
        UnityEngine.Random.InitState(1);
    }

    public virtual void Dispose()
    {
        PlayerLoop.Reset();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; ++i) PlayerLoop.Frame();
    }

    protected static void Seconds(float seconds)
    {
        Frames((int)Math.Ceiling(seconds / PlayerLoop.StepSeconds));
    }

    protected static void NoErrors()
    {
        Assert.Equal(string.Empty, string.Join("\n", PlayerLoop.Errors));
    }
}

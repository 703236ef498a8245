using System;
using UnityEngine;
using Xunit;

// The engine's world and the scripts' singletons are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world.
/// </summary>
public abstract class Scene
{
    protected Scene()
    {
        Host.Clear();
        KeyTutorial.currentInput = null;
    }

    /// <summary>
    /// Runs the world that long at 50 frames a second.
    /// </summary>
    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 50); i++)
        {
            Host.Frame(0.02f);
        }
    }
}

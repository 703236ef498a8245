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

    /// <summary>
    /// Turns the first form into the robot, once the 3 s that the level starts with are over.
    /// </summary>
    protected static void Transform()
    {
        Run(3);
        Input.PressKey(KeyCode.T);
        Run(1.1f);
    }
}

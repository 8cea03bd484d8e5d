using System;
using System.IO;
using UnityEngine;
using Xunit;
using Zenject;

// The engine stand-in and the game's log are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestGame
{
    public static StringWriter Log { get; private set; }

    /// <summary>
    /// A fresh device, the game started as the example starts it, and the log captured.
    /// </summary>
    public static DiContainer Start()
    {
        Engine.Reset();
        Log = new StringWriter();
        Console.SetOut(Log);
        MarketScenes.Start();
        return UnityEngine.Object.FindObjectOfType<SceneContext>().Container;
    }

    public static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f);
    }

    public static void Tap(string name)
    {
        GameObject.Find(name).SendMessage("OnMouseDown");
    }
}

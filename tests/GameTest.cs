using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine, fresh PlayerPrefs and the game's scenes.</summary>
public abstract class GameTest
{
    static readonly Func<GameObject>[] levels = Scenes.Levels;

    protected GameTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests");
        Host.Reset();
        PlayerPrefs.DeleteAll();
        Scenes.Levels = levels;
        Scenes.Region = ADManager.gnhw.EN;
        Scenes.Register();
    }

    /// <summary>Loads GamePlay with the level that build makes as level 1, and returns the first T in its instance.</summary>
    protected static T Play<T>(Func<GameObject> build)
    {
        Scenes.Levels = new[] { build };
        Host.Load("GamePlay");
        Host.Frame();
        return GameObject.Find(GameControllers.Instance._arrLevel[0].name + "(Clone)").transform.GetComponentsInChildren<T>(true)[0];
    }

    protected static void Near(Vector2 expected, Vector2 actual)
    {
        Assert.True(Vector2.Distance(expected, actual) < 0.02f, "expected " + expected + ", was " + actual);
    }

    protected static GameControllers Game { get { return GameControllers.Instance; } }
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is static, like Unity's: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own save file and a fresh engine; Play starts a scene as the example does
/// and runs typed commands through the host.
/// </summary>
public abstract class TestKit : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");

    protected TestKit()
    {
        PlayerPrefs.FilePath = prefs;
        UnityEngine.Random.InitState(7);
    }

    /// <summary>Starts the scene (the save kept from earlier starts) and runs the commands.</summary>
    protected string Play(string scene, params string[] commands)
    {
        Host.Start(scene);
        return Do(commands);
    }

    /// <summary>Runs the commands and returns all they printed.</summary>
    protected static string Do(params string[] commands)
    {
        var output = "";
        foreach (var command in commands)
            output += Host.Do(command);
        return output;
    }

    /// <summary>A new pet named Rex, in the main menu.</summary>
    protected string NewPet(params string[] commands)
    {
        Play("main", "type NameInput Rex", "click StartButton");
        return Do(commands);
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(prefs);
    }
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty PlayerPrefs, saves what a saved game would hold, opens a scene as the
/// start (examples/Play) builds it and acts with the player's lines.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Application.platform = RuntimePlatform.Android;
        Application.quitAsked = false;
        Time.timeScale = 1;
        AudioListener.volume = 1;
    }

    /// <summary>Opens the scene with these saved values; returns all that is printed so far.</summary>
    protected string Open(string scene, params (string key, int value)[] saved)
    {
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        Play.Open(scene);
        return output.ToString();
    }

    /// <summary>Plays the lines; returns all that is printed so far.</summary>
    protected string Do(params string[] lines)
    {
        foreach (string line in lines) Play.Do(line);
        return output.ToString();
    }

    /// <summary>From the menu through the showroom and the level select to a race paused, retried and lost.</summary>
    protected string PlayThroughAds()
    {
        Open("MainMenu");
        return Do("MainMenuController.Play", "StoreManager.Proceed", "levelManager1.Next", "gameManager.Pause", "gameManager.Retry", "gameManager.levelFailed");
    }

    protected static GameObject Object(string name) => Engine.objects.First(o => o.name == name);
    protected static bool Shown(string name) => Object(name).activeSelf;
    protected static T Get<T>() => Engine.objects.SelectMany(o => o.GetComponents<T>()).First();
}

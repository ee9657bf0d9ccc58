using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the static engine state is cleared before
    /// every test.
    /// </summary>
    protected GameTest()
    {
        Host.Reset();
    }

    // The game as a player starts it: Boot reads the ad settings and loads MainMenu.
    protected static void StartGame()
    {
        Scenes.Start();
        // One second covers the settings download and the MainMenu load.
        Host.Run(1);
    }

    protected static void StartRace(string track)
    {
        StartGame();
        PlayerPrefs.SetString("TrackName", track);
        SceneManager.LoadScene("Race");
        Host.Frame();
    }

    protected static string Label(string name) => Host.Find<Text>(name).text;

    protected static bool Shown(string name) => Host.Find(name).activeInHierarchy;

    protected static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        // The console is restored in finally, so a throwing action does not leave later output
        // captured.
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }
}

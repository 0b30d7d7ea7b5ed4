using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as a new install would, on the example's scene, and reads what it prints.
public abstract class SceneTest {
    protected static HighScoreServer server = new HighScoreServer();
    protected StringWriter output = new StringWriter();
    protected GameObject game;

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        script_scoreControl.bestScoreWasSet = false;
        Advertisement.adLoaded = true;
        FB.IsLoggedIn = false;
        FB.cancelLogin = false;
        Console.SetOut(output);
    }

    protected void Load(string highScoreAddress = null)
    {
        game = Scene.Load(highScoreAddress ?? server.address);
    }

    protected int Count(string text)
    {
        return output.ToString().Split(text).Length - 1;
    }
}

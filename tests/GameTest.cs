using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh device: an empty scene, empty PlayerPrefs, the services' defaults.
/// Scenes are opened and played through the example (Host), as the game runs.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Start("_Empty");
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        AudioListener.pause = false;
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Social.localUser.authenticated = false;
        Social.reported.Clear();
        Purchaser.GetcoinsCongrats = false;
        Purchaser.OfferCongrats = false;
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>Plays the line and returns what the scripts printed.</summary>
    protected static string Do(string line)
    {
        var printed = new StringWriter();
        var console = Console.Out;
        Console.SetOut(printed);
        try
        {
            Host.Do(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    protected static void Wait(float seconds) => Host.Run(seconds);

    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
}

using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a freshly loaded menu and empty PlayerPrefs, with the scenes that the start
// builds, and runs frames as the start does; what the stand-in writes is kept in output.
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Host.Reachability = NetworkReachability.NotReachable;
        Host.InstalledPackages.Clear();
        Hold(0);
        Console.SetOut(output);
        Scenes.Register();
        Host.LoadScene(0);
        Wait(0);
    }

    protected static MenuScript Menu => Scenes.Menu;
    protected static GameScript Game => Scenes.Game;

    // Runs one frame, and more for the seconds given, 30 a second.
    protected static void Wait(float seconds)
    {
        for (int i = 0; i <= Math.Round(seconds * 30); i++) Host.Frame(1f / 30);
    }

    protected static void Hold(float vertical) => Host.SetAxis("Vertical", vertical);

    // From the privacy panel through the store to the level, as a player taps, until it is loaded.
    protected static void StartLevel(int levelId)
    {
        Menu.Accept();
        Menu.Play();
        Menu.SelectGun();
        Menu.LevelFunction(levelId);
        Wait(0.2f);
    }
}

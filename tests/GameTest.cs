using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts from a clean engine and empty prefs, opens a scene of the start and drives it with the
/// start's own commands, as a player would.
/// </summary>
public abstract class GameTest
{
    /// <summary>
    /// Opens the scene as the start does: a fixed seed, the scenes registered, the scene loaded and its first frame run.
    /// </summary>
    protected static void Open(string scene)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        GooglePlayGames.PlayGamesPlatform.Reset();
        UnityEngine.Random.InitState(1);
        Relaunch(scene);
    }

    /// <summary>
    /// Starts the game again on that scene, keeping the prefs, as a new launch does.
    /// </summary>
    protected static void Relaunch(string scene)
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>
    /// Runs the commands and returns what the game logged meanwhile.
    /// </summary>
    protected static string Logged(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Play(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    /// <summary>
    /// Runs the commands and checks that the game threw nothing.
    /// </summary>
    protected static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Execute(command);
        }
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// The text shown by the active object of that name.
    /// </summary>
    protected static string TextOf(string name)
    {
        GameObject shown = GameObject.Find(name);
        Assert.True(shown != null, name + " is not shown");
        return shown.GetComponent<Text>().text;
    }

    /// <summary>
    /// The active object of that name holding T.
    /// </summary>
    protected static T Find<T>(string name) where T : Component
    {
        GameObject found = GameObject.Find(name);
        Assert.True(found != null, name + " is not in the scene");
        return found.GetComponent<T>();
    }
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game as the start does, from a clean engine and with PlayerPrefs in a file
/// of its own.
/// </summary>
public abstract class Play : IDisposable
{
    protected Play()
    {
        Engine.Clear();
        PlayerPrefs.path = Path.GetTempFileName();
        UnityEngine.Random.InitState(7);
        Input.mouseHeld = false;
        Application.quitRequested = false;
        Scenes.Register();
    }

    public void Dispose()
    {
        Engine.Clear();
        File.Delete(PlayerPrefs.path);
    }

    // A new start of the game: nothing is left but the saved file, which is read anew.
    protected static void RestartGame()
    {
        Engine.Clear();
        string copy = Path.GetTempFileName();
        File.Copy(PlayerPrefs.path, copy, true);
        File.Delete(PlayerPrefs.path);
        PlayerPrefs.path = copy;
    }

    protected static void Open(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.Equal("", Program.Run(command));
        }
    }

    // The runner is hidden, and can't be hit, while a fade covers the screen: the hit waits for it.
    protected static void Hit(string barrier)
    {
        Assert.True(Until(() => Shown("Player"), 10));
        Do("enter " + barrier + " Player");
    }

    protected static void StartStraight()
    {
        Open(0);
        Do("click Play", "click Straight", "wait 0.1");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    protected static void StartSpiral()
    {
        Open(0);
        Do("click Play", "click Spiral", "wait 0.1");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    protected static GameObject Any(string name)
    {
        return Engine.Objects.First(o => o.name == name);
    }

    protected static T Get<T>(string name)
    {
        return Any(name).GetComponent<T>();
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static string Label(string name)
    {
        return Get<Text>(name).text;
    }

    protected static Transform Camera
    {
        get { return Engine.Objects.First(o => o.activeInHierarchy && o.GetComponent<Camera>() != null).transform; }
    }

    // Runs frames until the condition holds, for at most the given seconds.
    protected static bool Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds / Engine.step && !condition(); i++)
        {
            Engine.Frame();
        }
        return condition();
    }

    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}

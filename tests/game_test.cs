using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's and static_class's state is static, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the start command does: the example's scenes and typed commands.
/// </summary>
public abstract class game_test
{
    protected string output = "";

    protected static string save_file => Path.Combine(Application.persistentDataPath, "tg.tg");

    protected static save_game saved => static_class.load_game();

    protected static int scene => SceneManager.GetActiveScene().buildIndex;

    /// <summary>
    /// Starts on a new data folder, with the defaults changed by edit saved first when it is given.
    /// </summary>
    protected void start(Action<save_game> edit = null)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.network = NetworkReachability.ReachableViaLocalAreaNetwork;
        if (edit != null)
        {
            static_class.reset_mem();
            save_game s = saved;
            edit(s);
            static_class.save_game(s);
        }
        relaunch();
    }

    protected void relaunch()
    {
        capture(() => Host.boot(Application.persistentDataPath));
    }

    /// <summary>
    /// Runs the commands and returns what they printed.
    /// </summary>
    protected string run(params string[] lines)
    {
        return capture(() => Array.ForEach(lines, Host.run));
    }

    protected void race(Action<save_game> edit = null)
    {
        start(edit);
        run("click start", "click start");
        Assert.Equal(3, scene);
    }

    string capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter text = new StringWriter();
        Console.SetOut(text);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        output += text;
        Assert.Empty(Player.errors);
        return text.ToString();
    }

    protected static GameObject find(string name) => GameObject.Find(name);

    protected static bool on(string name) => find(name) != null;

    protected static string text(string name) => find(name).GetComponent<Text>().text;

    protected static void near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
    }
}

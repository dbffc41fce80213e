using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps static state, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the example's host, as `dotnet run --project example` does.</summary>
static class Play
{
    /// <summary>A new process on the save folder (a fresh one when none is given).</summary>
    public static string Start(string save = null)
    {
        save = save ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Host.Start(save);
        return save;
    }

    /// <summary>Typed commands; each must be taken.</summary>
    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Assert.Null(Host.Run(command));
    }

    /// <summary>From Home, with the level unlocked as a save that reached it holds.</summary>
    public static void Level(int id)
    {
        if (Base.ActiveLevels < id) Base.ActiveLevels = id;
        Run("click PlayButton", "click Level" + id + "Button");
        Host.Wait(0.1f);
    }

    public static T Get<T>(string name) => Host.Find(name).GetComponent<T>();

    public static string Text(string name) => Get<Text>(name).text;

    public static string Menus => Host.Show().Split('\n')[0];

    public static void Put(string name, float x, float y) => Host.Find(name).transform.position = new Vector3(x, y, 0);

    /// <summary>What the game, its sounds and the stand-ins print while the action runs.</summary>
    public static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }
}

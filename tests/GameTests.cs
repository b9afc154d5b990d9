using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job is run through the example's scene and commands, as a player on a device would.
/// </summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();
    GameScene game;

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    void Start(params (string key, int value)[] saved)
    {
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        game = new GameScene();
    }

    /// <summary>Runs the commands and returns all they printed, status lines included.</summary>
    string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands) output.WriteLine(game.Run(command));
        return output.ToString().Substring(from);
    }

    string Status => game.Status();

    [Fact]
    public void PlayThenFirstLevelStartsItsCountdown()
    {
        Start();
        Run("wait 3", "click Play", "wait 2", "click Level1", "wait 3");
        Assert.StartsWith("panel 5 Scene1 | timer 2", Status);
    }
}

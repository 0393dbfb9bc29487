using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test boots the game and plays it through the start's typed commands.</summary>
public class JobTests
{
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        Console.SetOut(output);
        Game.Boot();
    }

    static void Do(params string[] lines) => Array.ForEach(lines, Game.Do);

    static GameObject Find(string name) => GameObject.Find(name);

    static T Get<T>(string name) => Find(name).GetComponent<T>();

    void Printed(params string[] lines)
    {
        foreach (var line in lines)
            Assert.Contains(line, output.ToString());
    }

    static void ToMap() => Do("click Menu start_game", "wait 3.1");

    static void Laps(string car)
    {
        Do($"enter {car} finish");
        for (var lap = 1; lap <= 3; lap++)
        {
            for (var i = 1; i <= 5; i++)
                Do($"enter {car} checkpoint{i}");
            Do($"enter {car} finish", "wait 0.02");
        }
    }

    [Fact]
    public void PlayerDrivesFromTheMenuToAWonRace()
    {
        ToMap();
        Do("press for_key", "wait 1", "enter PlayerCar finish");
        Assert.True(Find("PlayerCar").transform.position.z > 1);
        for (var lap = 1; lap <= 3; lap++)
        {
            Assert.Equal($"Lap {lap} / 3", Get<Text>("laps_txt").text);
            for (var i = 1; i <= 5; i++)
                Do($"enter PlayerCar checkpoint{i}");
            Do("enter PlayerCar finish", "wait 0.02");
        }
        Assert.NotNull(Find("race_won"));
        Assert.Equal("Race 1 / 4", Get<Text>("races_txt").text);
        Printed("Play good_end", "Banner shown", "Analytics event: win race : 1 / Requested");
    }
}

/*
 * Plays the game through the same typed commands that the start reads, then checks objects, label
 * texts and printed lines. The constructor sends console output to a buffer and calls Game.Boot,
 * so each test starts with a new world showing the menu. Tests run one at a time because the
 * engine, Time and the console are shared statics. Do fails on any "? " answer, and Printed
 * searches the whole buffer.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test boots the game and plays it through the start's typed commands.</summary>
public class JobTests
{
    /// <summary>
    /// Collects everything the game prints through Debug.Log and the start, including ad and
    /// analytics lines.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        Console.SetOut(output);
        Game.Boot();
    }

    void Do(params string[] lines)
    {
        Array.ForEach(lines, Game.Do);
        // The added newline lets an answer at the very start of the buffer match. Because the
        // whole buffer is searched, an earlier error also fails every later Do.
        Assert.DoesNotContain("\n? ", "\n" + output);
    }

    /// <summary>
    /// Unlike Game's Find, this returns null for an object that is missing or inactive, so tests
    /// can assert that a screen is hidden.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name);

    static T Get<T>(string name) => Find(name).GetComponent<T>();

    void Printed(params string[] lines)
    {
        foreach (var line in lines)
            Assert.Contains(line, output.ToString());
    }

    static void LooksAt(Transform camera, Transform target)
    {
        var to = target.position - camera.position;
        // The dot product of the forward vector with the unit direction to the target is the
        // cosine of the angle between them; 1 to three decimals means the camera points straight
        // at it.
        Assert.Equal(1, Vector3.Dot(camera.forward, to * (1 / to.magnitude)), 3);
    }

    /// <summary>
    /// 3.1 seconds, 155 frames, is enough for the loading scene to hand over to the map, as the
    /// loading test shows: the map is not yet loaded at 2.5 s.
    /// </summary>
    void ToMap() => Do("click Menu start_game", "wait 3.1");

    void Laps(string car)
    {
        // The first finish entry counts no lap. Each lap after it is the five checkpoints in order
        // and then the finish, with one frame run before the next lap.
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
        // One second with the forward key held moves the car off its start at z 0.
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

    [Fact]
    public void CheckpointsCountOnlyInOrderAndTheFirstFinishCountsNoLap()
    {
        ToMap();
        var player = Get<checkpoint_detector>("PlayerCar");
        // The first checkpoint counts, the finish counts no lap, and checkpoint 3 out of order
        // leaves the count at 1.
        Do("enter PlayerCar checkpoint1", "enter PlayerCar finish", "enter PlayerCar checkpoint3");
        Assert.Equal((1, 1), (player.checkpoint_number, player.current_lap));
        Do("enter PlayerCar checkpoint1", "enter PlayerCar checkpoint1", "enter PlayerCar finish");
        Assert.Equal((2, 1), (player.checkpoint_number, player.current_lap));
    }

    [Fact]
    public void RacerFinishingFirstLosesTheRaceForThePlayerAndOnlyOnce()
    {
        ToMap();
        Laps("Racer1");
        Assert.NotNull(Find("race_lost"));
        Printed("Play bad_end", "Analytics event: lose race : 1 / Requested");
        Laps("PlayerCar");
        // Once the rival has won, the player's three laps give no win screen and no win event.
        Assert.Null(Find("race_won"));
        Assert.DoesNotContain("win race", output.ToString());
    }

    [Fact]
    public void MenuShowsTheBannerAndStartGameGoesToTheLoadingScene()
    {
        Printed("Banner shown");
        Do("click Menu start_game");
        Assert.Equal(1, Application.loadedLevel);
        Printed("Play end", "Banner destroyed");
    }

    [Fact]
    public void MoreGamesOpensTheLinkFromTheMenuAndTheEndScreen()
    {
        Do("click Menu more_games");
        Printed("Open URL https://example.com/more-games", "Analytics event: More Games / Requested");
        ToMap();
        output.GetStringBuilder().Clear();
        Do("click Game_Manager more_games");
        Printed("Open URL https://example.com/more-games", "Analytics event: More Games / Requested");
    }

    [Fact]
    public void BrandingButtonsOpenLinksAndShowAds()
    {
        Do("click Branding call_facebook", "click Branding call_twitter", "click Branding call_rating",
            "click Branding call_unity_ads", "click Branding call_admob_inter");
        Printed("/facebook", "/twitter", "/rate", "Unity ad shown", "Interstitial shown");
    }

    [Fact]
    public void LoadingSceneLoadsTheMapOfTheLevel()
    {
        // Level 3 leads to map3, which is scene index 4 in the list Boot sets.
        Get<save_data>("Saves").level_num = 3;
        Do("click Menu start_game", "wait 2.5");
        Assert.Equal(1, Application.loadedLevel);
        Printed("Play end", "Starting Level map3");
        Do("wait 0.6");
        Assert.Equal(4, Application.loadedLevel);
        Printed("Interstitial shown");
    }

    [Fact]
    public void LoadingSceneKeepsTheLastMapForALevelOutsideOneToFour()
    {
        Do("click Menu start_game");
        var saves = Get<save_data>("Saves");
        (saves.level_num, saves.lvl_to_load) = (7, "map2");
        Do("wait 3.1");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void TouchKeysDriveTurnBrakeAndReverseTheCar()
    {
        ToMap();
        var car = Find("PlayerCar").transform;
        var body = car.GetComponent<Rigidbody>();
        Do("press for_key", "wait 1");
        Assert.True(car.position.z > 1);
        // The engine pitch is expected to be speed / 10 + 1; for example, speed 10 gives pitch 2.
        Assert.Equal(body.velocity.magnitude / 10 + 1, car.GetComponent<AudioSource>().pitch, 3);
        Do("press right_key", "wait 0.5", "release right_key");
        // Holding the right key turns the heading clockwise seen from above, which raises the y
        // angle above 0 degrees.
        Assert.InRange(car.eulerAngles.y, 1, 90);
        Do("release for_key", "press back_key", "wait 3");
        // A negative speed along the car's own forward means it is reversing after braking through
        // zero.
        Assert.True(Vector3.Dot(body.velocity, car.forward) < -1);
    }

    [Fact]
    public void TouchKeyInputStaysWithinZeroToOneAndOppositeKeysCancel()
    {
        ToMap();
        Do("press for_key", "press back_key", "wait 1");
        Assert.Equal(1, Get<RCCUIController>("for_key").input);
        // With both keys held the forward input stays 1 but the car does not move, because the two
        // inputs cancel.
        Assert.Equal(0, Get<Rigidbody>("PlayerCar").velocity.magnitude);
        Do("release for_key", "release back_key", "wait 1");
        Assert.Equal(0, Get<RCCUIController>("back_key").input);
    }

    [Fact]
    public void PauseStopsTheGameAndResumeRestartsIt()
    {
        ToMap();
        output.GetStringBuilder().Clear();
        Do("press for_key", "click Game_Manager game_pause", "wait 1");
        Assert.True(Find("race_paused") && Find("fin_cam") && !Find("main_cam") && !Find("gameplay"));
        Assert.Equal((0f, 0f, 0f), (Time.timeScale, Get<AudioSource>("PlayerCar").volume, Get<AudioSource>("Racer1").volume));
        // With the time scale at 0, deltaTime is 0 and FixedUpdate is skipped, so the held forward
        // key moves nothing.
        Assert.Equal(0, Find("PlayerCar").transform.position.z);
        Printed("Banner shown");
        Do("click Game_Manager game_pause", "wait 1");
        Assert.True(!Find("race_paused") && !Find("fin_cam") && Find("main_cam") && Find("gameplay"));
        Assert.Equal((1f, 1f), (Get<AudioSource>("PlayerCar").volume, Get<AudioSource>("Racer1").volume));
        Assert.True(Find("PlayerCar").transform.position.z > 1);
    }

    [Fact]
    public void AfterARaceAgainQuitAndContinueLoadTheirScenes()
    {
        ToMap();
        var car = Find("PlayerCar");
        Do("click Game_Manager game_pause", "click Game_Manager again_f", "press for_key", "wait 1");
        Assert.Equal(2, Application.loadedLevel);
        // again_f reloads map1, index 2, so every map object is new and the old references are
        // dropped.
        Assert.NotSame(car, Find("PlayerCar"));
        Assert.True(Find("PlayerCar").transform.position.z > 1);
        Do("click Game_Manager quit_t");
        Assert.NotNull(Find("Menu"));
        // continue_f moves on to map2, index 3, and the shared save object raises the race count
        // to 2.
        Do("click Menu start_game", "wait 3.1", "click Game_Manager game_pause", "click Game_Manager continue_f", "wait 3.1");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal("Race 2 / 4", Get<Text>("races_txt").text);
    }

    [Fact]
    public void AStandingCarRespawnsAfterTwoSecondsAndMovingRestartsTheTimer()
    {
        ToMap();
        var car = Find("PlayerCar").transform;
        var body = car.GetComponent<Rigidbody>();
        car.position = new Vector3(5, 0, 0);
        Do("wait 1.5");
        // After 1.5 still seconds the car moves for 0.1 s, and 1 more still second brings no
        // respawn, so moving restarted the count.
        body.velocity = new Vector3(0, 0, 5);
        Do("wait 0.1");
        body.velocity = new Vector3(0, 0, 0);
        Do("wait 1");
        Assert.Equal(5, car.position.x);
        // Now the car has stood still for 2.1 s, past two seconds, so it is put back at Start,
        // whose x is 0.
        Do("wait 1.1");
        Assert.Equal(0, car.position.x);
    }

    [Fact]
    public void CamerasFollowAndOrbitTheirTargets()
    {
        // 4.48 s is 224 frames, after which the menu camera, which started at (0, 5, -10), orbits
        // to x -10, z 0 around the menu at the origin.
        Do("wait 4.48");
        var orbit = Find("MenuCamera").transform;
        Assert.Equal((-10.0, 0.0), (Math.Round(orbit.position.x), Math.Round(orbit.position.z)));
        LooksAt(orbit, Find("Menu").transform);
        ToMap();
        Do("press for_key", "press right_key", "wait 1", "release right_key", "wait 3");
        var car = Find("PlayerCar").transform;
        var camera = Find("main_cam").transform;
        var behind = car.position - car.forward * 10;
        // The follow camera ends 10 units behind the car's heading at height 5; the strings are
        // compared so that the values match to one decimal.
        Assert.Equal(new Vector3(behind.x, 5, behind.z).ToString(), camera.position.ToString());
        LooksAt(camera, car);
        // The map camera keeps exactly 7.5 units above the car.
        Assert.Equal(car.position + new Vector3(0, 7.5f, 0), Find("map_cam").transform.position);
    }

    [Fact]
    public void SmoothFollowWithNoTargetStaysWhereItIs()
    {
        ToMap();
        var camera = Get<UnityStandardAssets.Utility.SmoothFollow>("main_cam");
        // The target field is non-public, so it is cleared by reflection.
        typeof(UnityStandardAssets.Utility.SmoothFollow).GetField("target", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(camera, null);
        var before = camera.transform.position;
        Do("press for_key", "wait 1");
        Assert.Equal(before, camera.transform.position);
    }
}

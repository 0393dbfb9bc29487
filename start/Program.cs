// The start: does what the scenes and the player's device would do in Unity. It builds each scene
// as code, with the objects and inspector values that the scripts look up, and reads typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;
using Object = UnityEngine.Object;

/// <summary>
/// Game keeps one save object across scene loads. Boot must run before Do, because every command
/// looks up objects that Boot and the scene builds create.
/// </summary>
public static class Game
{
    /// <summary>
    /// Created once in Boot and marked kept, so the menu, the loading scene and every map are
    /// handed the same save_data, and values written into it survive scene loads.
    /// </summary>
    static save_data saves;

    public static void Main()
    {
        Boot();
        string line;
        // ReadLine returns null at the end of input, which ends the loop.
        while ((line = Console.ReadLine()) != null)
            Do(line);
    }

    /// <summary>Starts from an empty world: the kept objects, then the menu, then one frame.</summary>
    public static void Boot()
    {
        // Clears objects, coroutines and the time scale left by an earlier Boot, so each call
        // starts from nothing; the saves field is replaced further down.
        Engine.Reset();
        // The order matters because Application.LoadLevel(int) indexes this array: the menu is 0,
        // the loading scene is 1, and map1 to map4 are 2 to 5.
        Engine.Scenes = new[] { "menu", "loading_scene 2", "map1", "map2", "map3", "map4" };
        // Engine.Load calls this after it drops every object that was not kept, so Build only adds
        // the new scene's objects.
        Engine.Build = Build;

        var branding = new GameObject("Branding").AddComponent<branding_script>();
        branding.googleAnalytics = branding.gameObject.AddComponent<GoogleAnalyticsV4>();
        branding.More_Games_Link = "https://example.com/more-games";
        branding.Rating_link = "https://example.com/rate";
        branding.facebookLink = "https://example.com/facebook";
        branding.twitterLink = "https://example.com/twitter";
        branding.Admob_inter_Code = "inter-unit";
        branding.Admob_banner_Code = "banner-unit";
        branding.unity_ads_Code = "unity-ads-game";
        // Kept, so the branding script survives every LoadLevel and can still be clicked from any
        // scene.
        Object.DontDestroyOnLoad(branding);

        saves = new GameObject("Saves").AddComponent<save_data>();
        saves.level_num = 1;
        Object.DontDestroyOnLoad(saves);

        // The menu is built inside this call, and each script's Awake runs as it is added.
        Application.LoadLevel("menu");
        // Step seconds round to exactly one frame, so the menu scripts' Start calls run before
        // Boot returns.
        Engine.Run(Engine.Step);
    }

    /// <summary>
    /// An inactive object is skipped by GameObject.Find and by the frame loop until a script
    /// activates it, as with fin_cam and the race screens.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The clip carries only a name, which AudioSource.Play prints, for example "Play end".
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// GetField returns null for a missing or public field, so a wrong name ends in a
    /// NullReferenceException here.
    /// </summary>
    static void SetPrivate(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Any name other than the first two builds the same map, so map1 to map4 differ only in their
    /// scene index.
    /// </summary>
    static void Build(string scene)
    {
        if (scene == "menu")
        {
            var menu = Make("Menu").AddComponent<Menu_script>();
            menu.Saves = saves;
            menu.end = Clip("end");
            menu.AS = menu.gameObject.AddComponent<AudioSource>();
            var camera = Make("MenuCamera");
            camera.transform.position = new Vector3(0, 5, -10);
            camera.AddComponent<rotate_around>().target = menu.transform;
        }
        else if (scene == "loading_scene 2")
        {
            var loading = Make("Loading").AddComponent<Loading_scene>();
            loading.dynamic_scene = true;
            loading.seconds_to_wait = 2;
            loading.Saves = saves;
            loading.end = Clip("end");
            loading.AS = loading.gameObject.AddComponent<AudioSource>();
            loading.scene = Make("LoadingScreen");
        }
        else
            BuildMap();
    }

    /// <summary>
    /// AddComponent calls Awake at once, before the fields below are assigned, so scripts can see
    /// those fields only from Start, which runs on the next frame.
    /// </summary>
    static void BuildMap()
    {
        var car = Make("PlayerCar", "Player");
        var manager = Make("Game_Manager").AddComponent<Game_manager>();
        manager.respawn_target = Make("Start").transform;
        manager.fin_cam = Make("fin_cam", active: false);
        manager.fin_cam.transform.position = new Vector3(0, 4, -8);
        manager.fin_cam.AddComponent<rotate_around>().target = car.transform;
        manager.main_cam = Make("main_cam");
        var follow = manager.main_cam.AddComponent<SmoothFollow>();
        // SmoothFollow keeps these settings in non-public fields, so they are written by
        // reflection.
        SetPrivate(follow, "target", car.transform);
        SetPrivate(follow, "rotationDamping", 3f);
        SetPrivate(follow, "heightDamping", 2f);
        manager.race_won_s = Make("race_won", active: false);
        manager.race_lost_s = Make("race_lost", active: false);
        manager.race_paused = Make("race_paused", active: false);
        manager.gameplay_s = Make("gameplay");
        manager.Saves = saves;
        manager.good_end = Clip("good_end");
        manager.bad_end = Clip("bad_end");
        manager.ending_AS = manager.gameObject.AddComponent<AudioSource>();

        car.AddComponent<Rigidbody>();
        car.AddComponent<AudioSource>();
        car.AddComponent<CarController>();
        var control = car.AddComponent<CarUserControl>();
        control.for_key = Make("for_key").AddComponent<RCCUIController>();
        control.back_key = Make("back_key").AddComponent<RCCUIController>();
        control.left_key = Make("left_key").AddComponent<RCCUIController>();
        control.right_key = Make("right_key").AddComponent<RCCUIController>();
        var detector = car.AddComponent<checkpoint_detector>();
        detector.Saves = saves;
        detector.laps_txt = Make("laps_txt").AddComponent<Text>();
        detector.races_txt = Make("races_txt").AddComponent<Text>();
        // The car's scripts find the Rigidbody and AudioSource on the same object through
        // GetComponent.
        car.AddComponent<respawner>();

        // The rival is placed 3 units to the side and has no CarController, so it moves only if a
        // script sets its velocity.
        var racer = Make("Racer1");
        racer.transform.position = new Vector3(3, 0, 0);
        racer.AddComponent<Rigidbody>();
        racer.AddComponent<AudioSource>();
        racer.AddComponent<AI_checkpoints>();

        // Five checkpoints stand 40 units apart, at z 40, 80, 120, 160 and 200, each tagged
        // "checkpoint" and carrying its number; the finish line stays at the origin.
        for (var i = 1; i <= 5; i++)
        {
            var point = Make("checkpoint" + i, "checkpoint");
            point.transform.position = new Vector3(0, 0, 40 * i);
            point.AddComponent<checkpoint>().checkpoint_num = i;
            point.AddComponent<Collider>();
        }
        var finish = Make("finish", "finish");
        finish.AddComponent<checkpoint>().finish_line = true;
        finish.AddComponent<Collider>();

        Make("map_cam").AddComponent<FollowTarget>().target = car.transform;
    }

    /// <summary>
    /// Throws instead of returning null, so a wrong object name is answered with a readable
    /// message.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>Runs one typed command; a wrong line is answered.</summary>
    public static void Do(string line)
    {
        // A blank line splits into no words; FirstOrDefault then gives null, and the null case
        // does nothing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "wait":
                    // Parsing with the invariant culture means the decimal separator is always a
                    // dot. Run rounds to whole frames, so "wait 3.1" runs 155 frames.
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "click":
                    // GetMethod with only a name finds only public methods. The first script that
                    // has one is used, and it is invoked with no arguments, so the method must
                    // take none.
                    var script = Find(words[1]).GetComponents<MonoBehaviour>().FirstOrDefault(s => s.GetType().GetMethod(words[2]) != null)
                        ?? throw new ArgumentException($"{words[1]} has no method {words[2]}");
                    script.GetType().GetMethod(words[2]).Invoke(script, null);
                    break;
                case "press":
                    foreach (var key in Find(words[1]).GetComponents<IPointerDownHandler>())
                        key.OnPointerDown(new PointerEventData());
                    break;
                case "release":
                    foreach (var key in Find(words[1]).GetComponents<IPointerUpHandler>())
                        key.OnPointerUp(new PointerEventData());
                    break;
                case "enter":
                    // The word order is "enter MOVER TRIGGER". Send skips every script that has no
                    // OnTriggerEnter.
                    var trigger = Find(words[2]).GetComponent<Collider>();
                    foreach (var s in Find(words[1]).GetComponents<MonoBehaviour>())
                        Engine.Send(s, "OnTriggerEnter", trigger);
                    break;
                case "show":
                    Show();
                    break;
                default:
                    throw new ArgumentException("commands: wait SECONDS, click OBJECT METHOD, press OBJECT, release OBJECT, enter OBJECT TRIGGER, show");
            }
        }
        catch (Exception e)
        {
            // Reflection wraps a thrown exception in TargetInvocationException, so the inner
            // message is printed. A missing word, which fails with an index error, is answered the
            // same way.
            Console.WriteLine("? " + (e.InnerException ?? e).Message);
        }
    }

    static void Show()
    {
        Console.WriteLine("level " + Engine.Scenes[Application.loadedLevel]);
        // Kept objects such as Branding and Saves are listed too; only activeSelf is checked.
        foreach (var g in Engine.Objects.Where(g => g.activeSelf))
        {
            var text = $"{g.name} {g.transform.position}";
            if (g.GetComponent<Text>() is Text label)
                text += $" text \"{label.text}\"";
            if (g.GetComponent<Rigidbody>() is Rigidbody body)
                text += FormattableString.Invariant($" speed {body.velocity.magnitude:0.0}");
            if (g.GetComponent<AudioSource>() is AudioSource sound)
                text += FormattableString.Invariant($" clip {sound.clip?.name ?? "-"} pitch {sound.pitch:0.00} volume {sound.volume}");
            Console.WriteLine(text);
        }
    }
}

// The start: does Unity's part for this game and no more. It builds the three scenes that the code
// loads ("Splash", "Loading", "NEW_GamePlay") on the engine stand-in in stubs/, runs the frames, and
// takes a player's taps, keys and drives as typed commands, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps only Panels itself; everything else lives in the static Engine, so Begin has to run before
/// any Run, and a second Begin starts a fresh game.
/// </summary>
public static class Game_Start
{
    /// <summary>The panels a button sits on: it takes a tap only while one of them shows.</summary>
    static readonly Dictionary<Button, GameObject[]> Panels = new Dictionary<Button, GameObject[]>();

    /// <summary>
    /// Reads one command a line until standard input ends or a script calls Application.Quit. A
    /// command that quits ends the loop before the next line is read.
    /// </summary>
    public static void Main()
    {
        Begin();
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>Begins afresh, loads "Splash" and runs one frame.</summary>
    public static void Begin()
    {
        // Reset destroys the old objects and clears PlayerPrefs. Panels is cleared with it so that
        // buttons from an earlier game don't stay in the map.
        Engine.Reset();
        Panels.Clear();
        Engine.Scenes["Splash"] = Build_Splash;
        Engine.Scenes["Loading"] = Build_Loading;
        Engine.Scenes["NEW_GamePlay"] = Build_GamePlay;
        // Loading builds the scene and runs Awake and OnEnable, but Start only runs in a frame, so
        // the frame after it leaves the splash scripts started before the first command.
        Engine.Load_Scene("Splash");
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // Runs of spaces are dropped, so a blank or all-space line does nothing.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0) return;
        try
        {
            // Looked up for every command, even where the word is a number or a key name. Find
            // only sees active objects, so an inactive object counts as missing and Need reports
            // it.
            GameObject first = word.Length > 1 ? GameObject.Find(word[1]) : null;
            GameObject second = word.Length > 2 ? GameObject.Find(word[2]) : null;
            switch (word[0])
            {
                case "click":
                    Button button = first ? first.GetComponent<Button>() : null;
                    // A tap goes through only if the button is interactable and either has no
                    // panels, which makes it always reachable, or one of its panels Shows. For
                    // example, a level button on the level-select canvas is refused until that
                    // canvas is enabled. A Button not made by Make_Button has no Panels entry, and
                    // the lookup's KeyNotFoundException is caught below.
                    if (button && button.interactable && (Panels[button].Length == 0 || Panels[button].Any(Shows)))
                        button.onClick();
                    else
                        Console.WriteLine(word[1] + " can't be tapped now");
                    break;
                case "send":
                    // Sends no value. A missing method name gives IndexOutOfRangeException, which
                    // is caught below.
                    Need(first, word[1]).SendMessage(word[2]);
                    break;
                case "wait":
                    // Seconds become whole frames: "wait 2" gives 2 / (1/60) = 120 frames, and
                    // "wait 0.01" gives 0.6, rounded to 1. The invariant culture keeps the dot as
                    // the decimal sign, and the loop stops early once a script quits.
                    for (int i = (int)Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) / Engine.Frame_Time); i > 0 && !Engine.Quit; i--)
                        Engine.Frame();
                    break;
                case "key":
                    // An unknown key name throws ArgumentException. The key counts as pressed for
                    // this one frame only, since Frame clears it.
                    Engine.Press(Enum.Parse<KeyCode>(word[1]));
                    Engine.Frame();
                    break;
                case "enter":
                    GameObject body = Need(second, word[2]);
                    // The second object gets a Collider when it has none, so the trigger handler
                    // always receives one whose gameObject is that object.
                    Need(first, word[1]).SendMessage("OnTriggerEnter", body.GetComponent<Collider>() ?? body.AddComponent<Collider>());
                    break;
                case "hit":
                    // The collision carries only the other object.
                    Need(first, word[1]).SendMessage("OnCollisionEnter", new Collision { gameObject = Need(second, word[2]) });
                    break;
                case "speed":
                    // Only cars on active objects are found, and all of them get the same speed.
                    foreach (var car in UnityEngine.Object.FindObjectsOfType<RCC_CarControllerV3>())
                        car.speed = float.Parse(word[1], CultureInfo.InvariantCulture);
                    break;
                case "pref":
                    // A value that isn't a whole number throws FormatException, which is caught
                    // below.
                    PlayerPrefs.SetInt(word[1], int.Parse(word[2]));
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command: " + word[0]);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is KeyNotFoundException)
        {
            Console.WriteLine("can't do: " + line + " (" + e.Message + ")");
        }
    }

    /// <summary>
    /// Uses the engine's bool conversion, so a destroyed object counts as missing just as null
    /// does.
    /// </summary>
    static GameObject Need(GameObject found, string name) => found ? found : throw new ArgumentException(name + " is not there");

    /// <summary>
    /// A panel without a Canvas shows while it is active. One with a Canvas also needs the canvas
    /// enabled, which is how the splash menus are hidden.
    /// </summary>
    static bool Shows(GameObject panel) => panel.activeSelf && (panel.GetComponent<Canvas>() == null || panel.GetComponent<Canvas>().enabled);

    /// <summary>The scene, every active object with what a player would see of it, then the settings.</summary>
    static void Show()
    {
        Console.WriteLine("scene " + Engine.Scene_Name);
        // Objects are listed in creation order, and inactive ones are left out.
        foreach (var o in Engine.Objects.Where(o => o.activeSelf))
        {
            var seen = new List<string>();
            foreach (var c in o.components)
            {
                switch (c)
                {
                    case Text x: seen.Add("\"" + x.text + "\""); break;
                    case Button x: seen.Add("interactable " + x.interactable); break;
                    case Canvas x: seen.Add("enabled " + x.enabled); break;
                    case Image x: seen.Add("fill " + x.fillAmount); break;
                    case Animation x: seen.Add(x.isPlaying ? "animation playing" : "animation stopped"); break;
                    // With no clip, the name part is empty.
                    case AudioSource x: seen.Add(x.clip?.name + " volume " + x.volume + (x.isPlaying ? " playing" : "")); break;
                    case Rigidbody x: seen.Add("kinematic " + x.isKinematic); break;
                    case Renderer x: seen.Add("material " + x.materials[0]?.name); break;
                    case Transform x:
                        // Compared with the engine's Vector3 text, which rounds to two decimals
                        // and adds 0f to turn -0 into 0, so values that print as the defaults are
                        // left out. A position of (0.001, 0, 0) prints as (0, 0, 0) and is hidden.
                        if (x.position.ToString() != "(0, 0, 0)") seen.Add("position " + x.position);
                        if (x.rotation.eulerAngles.ToString() != "(0, 0, 0)") seen.Add("rotation " + x.rotation.eulerAngles);
                        if (x.localScale.ToString() != "(1, 1, 1)") seen.Add("scale " + x.localScale);
                        break;
                }
            }
            Console.WriteLine(o.name + (seen.Count > 0 ? ": " + string.Join(", ", seen) : ""));
        }
        Console.WriteLine("AudioListener.volume " + AudioListener.volume);
        Console.WriteLine("skybox " + RenderSettings.skybox?.name);
        // Keys come out in ordinal order, since PlayerPrefs keeps them in a SortedDictionary.
        foreach (var pref in PlayerPrefs.Values)
            Console.WriteLine("pref " + pref.Key + " " + pref.Value);
    }

    static void Build_Splash()
    {
        var sound = Obj("SOUND");
        var manager = sound.AddComponent<Sound_Manager>();
        // Every public AudioSource field of Sound_Manager gets its own source on SOUND, with a
        // clip named after the field.
        foreach (var field in typeof(Sound_Manager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
        {
            var source = sound.AddComponent<AudioSource>();
            source.clip = new AudioClip { name = field.Name };
            field.SetValue(manager, source);
        }
        // The menu music starts as Unity's Play On Awake would start it.
        manager.BG_Sound.Play();
        manager.Playarea_Clip = new[] { new AudioClip { name = "Playarea_Clip_1" }, new AudioClip { name = "Playarea_Clip_2" } };
        Add<admobdemo>("AD_Prefeb");

        var splash = Add<Splash>("Splash");
        Fill(splash);
        // Only Splash_Can starts enabled, so buttons made on the other canvases refuse taps until
        // a script enables them.
        splash.LevelSelect_Can.enabled = splash.CarSelect_Can.enabled = splash.Quit_Can.enabled = splash.NotEnough_Can.enabled = false;
        splash.Exit_Obj_Can.SetActive(false);
        splash.RateDialog_Obj.SetActive(false);
        GameObject home = splash.Splash_Can.gameObject, cars = splash.CarSelect_Can.gameObject, levels = splash.LevelSelect_Can.gameObject;
        Make_Buttons(splash, home, "BT_Play_Click", "BT_Quit", "Music_BT", "Sound_BT", "BT_RateUS", "BT_MoreGame", "BT_Share", "Rate_Popup_Open", "Call_ADS_FullScreen");
        Make_Buttons(splash, cars, "BT_CarSelect_Back", "BT_CarSelect_NEXT", "BT_NotEnough_Open");
        Make_Buttons(splash, levels, "BT_LVLSelect_Back", "Mode_Level", "Mode_Endless", "BT_Play");
        Make_Buttons(splash, splash.Exit_Obj_Can, "BT_Quit_YES", "BT_Quit_NO");
        // These two run the Splash method first, then close the dialog through the added handler.
        foreach (string method in new[] { "Rate_YES", "Rate_NO" })
            Make_Button(splash, method, splash.RateDialog_Obj).onClick += () => splash.RateDialog_Obj.SetActive(false);
        // Ten buttons, BT_Level_1 to BT_Level_10, sit on the level panel, with a lock object for
        // each.
        splash.LVL_BTN = Enumerable.Range(1, 10).Select(i => Make_Button(splash, "BT_Level_" + i, levels)).ToArray();
        splash.Lock_Obj = Enumerable.Range(1, 10).Select(i => Obj("Lock_Obj_" + i)).ToArray();
        splash.SelectedLvl_Obj = new GameObject[0];
        // Find works here because BT_Play_Click was just made and is active.
        var play = GameObject.Find("BT_Play_Click");
        play.AddComponent<Scale_Animation>();
        play.AddComponent<Button_Effect>();

        var trucks = Add<Truck_Select>("Truck_Select");
        trucks.Truck_Obj = Enumerable.Range(1, 4).Select(i => Obj("Truck_Obj_" + i)).ToArray();
        // Set before Fill, which fills only fields that are still null, so these survive it.
        trucks.StartBTN = GameObject.Find("BT_CarSelect_NEXT");
        trucks.StartBTN.AddComponent<Scale_Animation>();
        trucks.EndlessMode_BT = GameObject.Find("Mode_Endless").GetComponent<Button>();
        Fill(trucks);
        trucks.Not_Enough_Can.SetActive(false);
        trucks.Spin_Obj_Can.SetActive(false);
        Make_Buttons(trucks, cars, "BT_TRUCK_Next", "BT_TRUCK_Prev", "Buy_Truck", "Display_ADS");
        // Tappable while either the not-enough object or the Splash canvas object shows. It runs
        // Splash's method, then hides the Truck_Select panel.
        Make_Button(splash, "BT_NotEnough_Close", trucks.Not_Enough_Can, splash.NotEnough_Can.gameObject).onClick += () => trucks.Not_Enough_Can.SetActive(false);

        Label("Coin_Text");
        Label("TOTAL_SPIN_TXT");
        Label("Enable_Time_CHK");
        // The paint object gets a renderer and six colours, and its six colour buttons sit on the
        // car-select panel.
        Make_Buttons(Paint(Obj("Texture_Change")), cars, Enumerable.Range(1, 6).Select(i => "BT_ColorSelect_" + i).ToArray());
        Add<Rotation_Obj>("Rotation_Obj");
    }

    static void Build_Loading() => Fill(Add<Loading_Script>("Loading_Script"));

    static void Build_GamePlay()
    {
        // Made before PlayArea, so that PlayArea.Start overwrites the time Level_Manager sets.
        var level = Add<Level_Manager>("Level_Manager");
        level.Sky = new[] { new Material { name = "Sky_1" }, new Material { name = "Sky_2" } };
        // Ten inactive tracks tagged ParkPlace, with track i at x = 100 i and z = 200; for
        // example, Lvl_Track_3 sits at (300, 0, 200).
        level.Lvl_Track = Enumerable.Range(1, 10).Select(i => Obj("Lvl_Track_" + i, "ParkPlace", false, 100 * i, 200)).ToArray();
        level.Lvl_Reset_Point = new[] { Obj("RESET_LAST_POINT_1", z: 60), Obj("RESET_LAST_POINT_2", z: 120) };
        foreach (var track in level.Lvl_Track) track.AddComponent<LVL_Complete_CHK>();
        foreach (var point in level.Lvl_Reset_Point) point.AddComponent<RESET_LAST_POINT>();

        var play = Add<PlayArea>("PlayArea");
        Fill(play);
        // RateUS_Can is hidden too but is not in ends, so Restart and Home don't answer on it.
        GameObject[] ends = { play.Pause_Can, play.LVL_Complete_Can, play.LVL_Failed_Can };
        foreach (var panel in ends.Append(play.RateUS_Can)) panel.SetActive(false);
        play.Pause_BT = Make_Button(play, "BT_Pause");
        // With no panel, these two can be tapped at any time.
        Make_Buttons(play, null, "RESET_CAR", "RESET_CAR_Unlimited");
        Make_Button(play, "BT_Resume", play.Pause_Can);
        Make_Button(play, "BT_Restart", ends);
        Make_Button(play, "BT_Home", ends);
        Make_Button(play, "BT_Next", play.LVL_Complete_Can);
        play.DoubleCash_BT = Make_Button(play, "BT_DoubleCash", play.LVL_Complete_Can);
        play.DoubleCash_BT.gameObject.AddComponent<Scale_Animation>();
        play.WatchVideo_BT = Make_Button(play, "Watch_Video_Continue_Car", play.LVL_Failed_Can);
        play.WatchVideo_BT.gameObject.AddComponent<Scale_Animation>();
        Make_Buttons(play, play.RateUS_Can, "BT_RateUS_YES", "BT_RateUS_Later", "BT_RateUS_Never");
        // Ten inactive groups of three checkpoints. Each point is itself inactive and tagged
        // CheckPoint, at x = 100 i and z = 50 j; for example, CHK_POINT_OBJ_2_3 sits at (200, 0,
        // 150). Find can't reach a point until it is itself activated.
        play.LVL_CheckPoint_Obj = Enumerable.Range(1, 10).Select(i =>
        {
            var group = Obj("LVL_CheckPoint_Obj_" + i, active: false);
            group.AddComponent<CheckPoint_PLUS>().CHK_POINT_OBJ = Enumerable.Range(1, 3).Select(j =>
            {
                var point = Obj("CHK_POINT_OBJ_" + i + "_" + j, "CheckPoint", false, 100 * i, 50 * j);
                point.AddComponent<CheckPoint_CHK>();
                return point;
            }).ToArray();
            return group;
        }).ToArray();
        play.LVL_Mode_Obj = new[] { Obj("LVL_Mode_Obj_1", "GameOver", x: 30, z: 30) };
        play.LVL_Mode_Obj[0].AddComponent<Check_Over>();

        // Tagged Player, which trigger scripts such as CheckPoint_CHK look for.
        var car = Obj("Car", "Player");
        car.AddComponent<RCC_CarControllerV3>().canControl = true;
        car.AddComponent<Rigidbody>();
        car.AddComponent<Car_Upgrade_Check>();
        Paint(car);
        // The gameplay scene gets its own Truck_Obj_1 and Truck_Obj_2, since the scene load
        // destroyed the splash ones.
        car.AddComponent<Truck_Selected_CHK>().Truck_Obj = new[] { Obj("Truck_Obj_1"), Obj("Truck_Obj_2") };
        // Each wheel's tag is its own name.
        foreach (string wheel in new[] { "FL_WHEEL", "FR_WHEEL", "RL_WHEEL", "RR_WHEEL" }) Obj(wheel, wheel);
        Obj("CAR_RESET_POS");
        Add<Arrow>("Arrow");
        Add<RCC_UIDashboardButton>("Gear");
        Add<admobdemo>("AD_Prefeb");
        var drift = Add<DriftCoin_Calculation>("DriftCoin_Calculation");
        Fill(drift);
        drift.DriftCoinAnim_Obj.SetActive(false);
        Label("Target_Text");
        Label("Coin_Text");
        Obj("Over_Collision", x: -30, z: 30).AddComponent<Over_Collision>();
        var pole = Obj("Move_Pole", x: 30, z: -30).AddComponent<Move_Pole>();
        pole.value = 4;
        var ball = Obj("Ball_Move", "BALL", x: -30, z: -30);
        ball.AddComponent<Rigidbody>().isKinematic = true;
        ball.AddComponent<Ball_Move>();
    }

    /// <summary>
    /// y is always 0. An object made inactive here runs its scripts' Awake only when it is later
    /// activated, since AddComponent enables scripts only on active objects.
    /// </summary>
    static GameObject Obj(string name, string tag = "Untagged", bool active = true, float x = 0, float z = 0)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, 0, z);
        o.SetActive(active);
        return o;
    }

    /// <summary>An object named after the script it holds.</summary>
    static T Add<T>(string name) where T : Component, new() => Obj(name).AddComponent<T>();

    static void Label(string name)
    {
        var label = Obj(name);
        label.AddComponent<Text>();
        label.AddComponent<Text_Label>();
    }

    /// <summary>A car body with one paint slot and the six colours of Texture_Change.</summary>
    static Texture_Change Paint(GameObject body)
    {
        // One paint slot, named Truck_Paint.
        body.AddComponent<Renderer>().materials = new[] { new Material { name = "Truck_Paint" } };
        var paint = body.AddComponent<Texture_Change>();
        paint.Car_Color = Enumerable.Range(1, 6).Select(i => new Material { name = "Car_Color_" + i }).ToArray();
        return paint;
    }

    /// <summary>A button named after the method its tap runs, on the given panels.</summary>
    static Button Make_Button(MonoBehaviour script, string method, params GameObject[] panels)
    {
        var button = Add<Button>(method);
        // Only public methods are found, and only once, when the button is built.
        var run = script.GetType().GetMethod(method);
        button.onClick = () => Engine.Call(script, run, null);
        Panels[button] = panels;
        return button;
    }

    static void Make_Buttons(MonoBehaviour script, GameObject panel, params string[] methods)
    {
        // A null panel gives an empty list, which makes the buttons tappable at any time.
        foreach (string method in methods) Make_Button(script, method, panel == null ? new GameObject[0] : new[] { panel });
    }

    /// <summary>
    /// Gives every empty field of an object or component type (buttons aside) an object named after
    /// the field, as the scene's inspector would; other engine objects (textures) get a blank one.
    /// </summary>
    static void Fill(MonoBehaviour script)
    {
        // GetFields gives public fields only. Array fields such as GameObject[] match no case
        // below and stay null unless the builder sets them.
        foreach (var field in script.GetType().GetFields().Where(f => !f.IsStatic && f.GetValue(script) == null))
        {
            Type type = field.FieldType;
            if (type == typeof(GameObject))
                field.SetValue(script, Obj(field.Name));
            else if (type.IsSubclassOf(typeof(Component)) && type != typeof(Button))
                field.SetValue(script, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(Obj(field.Name), null));
            else if (type.IsSubclassOf(typeof(UnityEngine.Object)) && !type.IsSubclassOf(typeof(Component)))
            {
                // For example, a Texture field gets a blank Texture named after the field.
                var blank = (UnityEngine.Object)Activator.CreateInstance(type);
                blank.name = field.Name;
                field.SetValue(script, blank);
            }
        }
    }
}

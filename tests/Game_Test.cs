using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one case at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each case begins afresh on the start, at the menu, and drives it with the start's commands.</summary>
public abstract class Game_Test
{
    protected Game_Test() => Game_Start.Begin();

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Game_Start.Run(command);
    }

    /// <summary>What the commands print (the game's Debug.Log lines among it).</summary>
    protected static string Output(params string[] commands)
    {
        var before = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { Do(commands); }
        finally { Console.SetOut(before); }
        return printed.ToString();
    }

    protected static int Pref(string key) => PlayerPrefs.GetInt(key);

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();

    protected static string Text(string name) => Get<Text>(name).text;

    /// <summary>From the menu into a level; Level mode unless told otherwise, when no mode is picked.</summary>
    protected static void Play(int level, bool mode_2 = true) =>
        Do("pref LVL_NO " + level, "click BT_Play_Click", "click BT_CarSelect_NEXT", mode_2 ? "click Mode_Level" : "", "click BT_Play", "wait 2");

    /// <summary>All four wheels into the level's parking spot, then the second the panel takes.</summary>
    protected static void Park(int level) =>
        Do("enter Lvl_Track_" + level + " FL_WHEEL", "enter Lvl_Track_" + level + " FR_WHEEL",
           "enter Lvl_Track_" + level + " RL_WHEEL", "enter Lvl_Track_" + level + " RR_WHEEL", "wait 1.1");
}

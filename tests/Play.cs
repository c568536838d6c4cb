using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The scripts share static state (prefs, time scale, AdsManager.instance, MenuScript.counter).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a fresh game from empty prefs through the start's scenes and commands.</summary>
public abstract class Play
{
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        MenuScript.counter = 1;
        FreshSdks();
        Console.SetOut(output);
    }

    /// <summary>The ad SDKs as a new process has them: nothing initialized or loaded.</summary>
    protected static void FreshSdks()
    {
        foreach (Type sdk in new[] { typeof(AppLovin), typeof(Advertisement), typeof(Chartboost) })
            foreach (FieldInfo f in sdk.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                f.SetValue(null, null);
    }

    protected static void Start(string scene = "Main_Menu")
    {
        Host.Start(scene);
    }

    /// <summary>Starts the level and closes its objective panel, as a player does.</summary>
    protected static void Drive(int level)
    {
        PlayerPrefs.SetInt("Level_No", level);
        Start("GamePlay");
        Host.Run("wait 2.1");
        Host.Run("GamePlayScript.Ok_btn");
    }

    /// <summary>Runs the commands and returns all that was printed since the last call.</summary>
    protected string Run(params string[] commands)
    {
        foreach (string command in commands)
            Host.Run(command);
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    protected static GameObject Obj(string name)
    {
        return Engine.Objects.First(g => g.name == name);
    }

    protected static T Script<T>()
    {
        return Engine.Objects.SelectMany(g => g.GetComponents<T>()).First();
    }

    protected static bool Shown(string name)
    {
        return Obj(name).activeInHierarchy;
    }

    protected static string Text(string name)
    {
        return Obj(name).GetComponent<Text>().text;
    }
}

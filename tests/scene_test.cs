using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh install: empty PlayerPrefs and the menu scene, built by the example
// as the program builds it; then it presses what a player would press.
public abstract class scene_test : IDisposable
{
    protected readonly StringWriter output = new StringWriter();

    protected scene_test()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        host.start(null);
    }

    // No script may throw or miss a message on the way.
    public void Dispose()
    {
        Assert.DoesNotContain("[exception]", output.ToString());
        Assert.DoesNotContain("[error]", output.ToString());
    }

    protected static void run(params string[] commands)
    {
        foreach (string command in commands) host.run(command);
    }

    protected static bool shown(string name) => GameObject.Find(name) != null;

    protected static T on<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static string text(string name) => on<UnityEngine.UI.Text>(name).text;

    // Level, mission and weapon as the menu chooses them, then the game scene.
    protected static void play(int mission = 0, int level = 1, string weapon_button = null)
    {
        run("press main_menu play_btn_presssed", "press main_menu mission_btn_pressed " + mission,
            "press main_menu level_btn_pressed " + level);
        if (weapon_button != null) run("press Weapon_Selection " + weapon_button);
        run("press Weapon_Selection next_pressed", "wait 0.1");
    }

    protected static void shoot(float wait = 1.5f) => run("press Player shoot_pressed", "wait " + wait);
}

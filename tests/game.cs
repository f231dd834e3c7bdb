using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// the game keeps static state: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// launches the example's scene as the program does, on a temporary prefs file
public static class game
{
    public static string prefsFile;

    public static levelManager level { get { return levelManager.currentLevelManager; } }
    public static flipController hero { get { return get<flipController>(level, "currentFlipController"); } }

    // a first launch of the game on these prefs (key=value lines)
    public static void launch(string prefs = "jumpHelpCompleted=1", bool free = false, int screenWidth = 2160)
    {
        prefsFile = Path.GetTempFileName();
        // Tests pass prefs as space-separated pairs, so a value can't hold a space. An empty
        // string leaves the file empty, as on a first launch.
        File.WriteAllText(prefsFile, prefs.Replace(' ', '\n'));
        // On a first launch the width picks the graphic quality.
        Screen.SetResolution(screenWidth, 1080, true);
        relaunch(free);
    }

    // the next launch, on the same prefs
    public static void relaunch(bool free = false)
    {
        // Set before the scene loads, so the game reads its prefs from this file.
        Environment.SetEnvironmentVariable("FLIP_PLAYERPREFS", prefsFile);
        // Reset the static state a new process would start with. Otherwise global init is skipped
        // and the previous launch's data stays.
        globalManager.isGlobalInit = false;
        globalManager.pkGameData = default;
        adsManager.rewardIsReady = false;
        // A fixed seed makes random choices repeat, so timed jumps land the same way each run.
        UnityEngine.Random.InitState(7);
        EngineLoop.RegisterScene(0, flipScene.build);
        EngineLoop.LoadScene(0);
        // Set before the first frame runs, so the level starts in free mode.
        if (free) globalManager.gameMode = globalManager.gameModeInfo.free;
        EngineLoop.RunFrame();
    }

    public static void wait(float seconds) { program.wait(seconds); }

    /// <summary>
    /// Only goes down; the button stays held until release. Fails if the button is not active.
    /// </summary>
    public static void press(string name) { Assert.True(program.touch(name, true, false), "no active " + name); }

    public static void release(string name) { Assert.True(program.touch(name, false, true), "no active " + name); }

    public static void click(string name) { Assert.True(program.touch(name, true, true), "no active " + name); }

    /// <summary>
    /// Find returns only active objects, so hidden buttons count as absent.
    /// </summary>
    public static bool active(string name) { return GameObject.Find(name) != null; }

    // hold the jump, then hold the first flip in the air
    public static void jump(float hold, float delay, float flipHold)
    {
        press("jump");
        wait(hold);
        release("jump");
        wait(delay);
        press("flip1");
        wait(flipHold);
        release("flip1");
    }

    // a jump that lands in the first zone (found by trying holds with this scene's masses and gravity)
    public static void landFirstJump() { jump(1f, 0.4f, 0.5f); }

    public static int pref(string key) { return PlayerPrefs.GetInt(key); }

    public static T get<T>(object target, string field)
    {
        // A misspelled field gives null from GetField, which then throws NullReferenceException.
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    public static void set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}

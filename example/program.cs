/*
 * A console host for the game. Main registers flipScene.build as scene 0, loads it, switches to
 * free mode when the arguments contain free, runs one frame, and then reads commands line by line
 * until quit or the end of input. wait turns seconds into whole frames, and touch sends pointer
 * events to an active button found by name and then runs one frame. screen prints each active page
 * of the canvas with its texts and buttons, followed by the camera.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// the host: loads the scene, runs the frames and turns typed commands into touches
// commands: press NAME, release NAME, click NAME, wait SECONDS, screen, quit

public static class program
{
    public static void Main(string[] args)
    {
        EngineLoop.RegisterScene(0, flipScene.build);
        EngineLoop.LoadScene(0);

        // the menu scene sets the game mode before it loads the level
        if (Array.IndexOf(args, "free") >= 0) globalManager.gameMode = globalManager.gameModeInfo.free;
        EngineLoop.RunFrame();
        Console.WriteLine("flip game: press NAME, release NAME, click NAME, wait SECONDS, screen, quit");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting on spaces with empty entries dropped tolerates repeated spaces; any words
            // after the second are ignored.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            string command = words[0];
            string argument = words.Length > 1 ? words[1] : "";

            if (command == "quit") break;
            else if (command == "screen") Console.Write(screen());
            else if (command == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) wait(seconds);
            else if (command == "press" || command == "release" || command == "click")
            {
                // press sends only down, release sends only up, and click sends both, with down =
                // true and up = true.
                if (!touch(argument, command != "release", command != "press")) Console.WriteLine("no active " + argument);
            }
            else Console.WriteLine("commands: press NAME, release NAME, click NAME, wait SECONDS, screen, quit");
        }
    }
    //-------------------------------------------------------------------------

    // runs frames for that much real time
    public static void wait(float seconds)
    {
        // The time is rounded to whole frames; with a 0.02 s frame, wait 1 runs 50 frames, and
        // anything under half a frame runs none.
        for (int frames = (int)Math.Round(seconds / EngineLoop.frameTime); frames > 0; frames--) EngineLoop.RunFrame();
    }
    //-------------------------------------------------------------------------

    // pointer down and / or up on the active button of that name, then one frame
    public static bool touch(string name, bool down, bool up)
    {
        // GameObject.Find sees only active objects, so a hidden button, or one on a closed page,
        // returns false.
        GameObject target = GameObject.Find(name);
        button touched = target != null ? target.GetComponent<button>() : null;
        if (touched == null) return false;
        // The button's handlers ignore the event data, so an empty PointerEventData is enough.
        if (down) touched.OnPointerDown(new PointerEventData(null));
        if (up) touched.OnPointerUp(new PointerEventData(null));
        EngineLoop.RunFrame();
        return true;
    }
    //-------------------------------------------------------------------------

    // what a player would see: the active pages, their texts and buttons, and the camera
    public static string screen()
    {
        string text = "";
        Transform canvas = GameObject.Find("canvas").transform;
        for (int i = 0; i < canvas.childCount; i++)
        {
            GameObject page = canvas.GetChild(i).gameObject;
            // activeSelf checks only the page's own flag.
            if (page.activeSelf) text += page.name + ":" + describe(page.transform) + Environment.NewLine;
        }
        cameraController camera = cameraController.activeCamera;
        text += "camera " + camera.transform.position;
        if (camera.target != null) text += " following " + camera.target.name + " at " + camera.target.position;
        return text + Environment.NewLine;
    }
    //-------------------------------------------------------------------------

    static string describe(Transform parent)
    {
        string text = "";
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject child = parent.GetChild(i).gameObject;
            // An inactive child is skipped together with its whole subtree.
            if (!child.activeSelf) continue;
            Text label = child.GetComponent<Text>();
            button touchable = child.GetComponent<button>();
            if (label != null) text += " \"" + label.text + "\"";
            if (touchable != null)
            {
                // A button prints as its name, its icon's sprite name and its children's
                // description inside brackets; the first flip button shows as [flip1 flip0], and
                // the jump button, which has no icons, as [jump].
                text += " [" + child.name;
                if (touchable.swapSpriteGraphics != null && touchable.swapSpriteGraphics.sprite != null) text += " " + touchable.swapSpriteGraphics.sprite.name;
            }
            text += describe(child.transform);
            if (touchable != null) text += "]";
        }
        return text;
    }
}

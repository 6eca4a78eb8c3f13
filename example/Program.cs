// The start: does the host's part. It loads the build scenes and runs frames from typed commands,
// then prints a status line, the screen's stand-in.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// The menu is built without running a frame; after that each typed line is one command,
    /// followed by a status line. The loop stops at end of input, or once Application.Quit has set
    /// quitRequested, which is checked before the next line is read.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("Menu");
        Console.WriteLine(Status());
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            Command(line.Trim());
            Console.WriteLine(Status());
        }
    }

    // A button's name presses it for one frame; "wait S" runs S seconds; "click Retry" or
    // "click Restart" is a screen's button.
    public static void Command(string line)
    {
        // Looked up once, before the command runs; it is null when no active object holds a
        // UIManager, as on the menu.
        var ui = UnityEngine.Object.FindObjectOfType<UIManager>();
        if (line.StartsWith("wait "))
        {
            // For "wait 0.5" the text "0.5" is parsed with "." as the decimal mark in any locale,
            // and Run turns it into round(0.5 / 0.02) = 25 frames; text that is not a number
            // throws.
            Engine.Run(float.Parse(line.Substring(5), CultureInfo.InvariantCulture));
        }
        else if (line == "click Retry" && ui != null && ui.deathScreen.activeSelf)
        {
            ui.RestartGame();
            // One frame follows so that a scene load or destroy queued by the call is carried out
            // before the status line.
            Engine.Frame();
        }
        else if (line == "click Restart" && ui != null && ui.victoryScreen.activeSelf)
        {
            ui.theLevelManager.RestartGameFromBeginning();
            Engine.Frame();
        }
        else if (line.StartsWith("click "))
        {
            // Also reached by "click Retry" or "click Restart" while that screen is hidden or
            // there is no UI; no frame runs.
            Console.Error.WriteLine("No such button on screen: " + line.Substring(6));
        }
        else if (line != "")
        {
            // Any other non-empty line is a button name, such as "Jump", held for exactly one
            // frame; an empty line runs nothing.
            Engine.Press(line);
        }
    }

    public static string Status()
    {
        var status = string.Format(CultureInfo.InvariantCulture, "[{0}] t={1:0.00}", SceneManager.GetActiveScene().name, Engine.time);
        var levelManager = UnityEngine.Object.FindObjectOfType<LevelManager>();
        // With no active LevelManager, as on the menu, only the scene and time are shown.
        if (levelManager == null)
        {
            return status;
        }
        var player = levelManager.thePlayer;
        var ui = levelManager.theUIManager;
        var position = player.transform.position;
        var camera = UnityEngine.Object.FindObjectOfType<CameraController>().transform.position;
        var screens = new[] { ui.deathScreen, ui.winScreen, ui.victoryScreen }.Where(s => s.activeSelf).Select(s => s.name);
        // A null objectsToReset counts as empty; "off" names the reset objects that are switched
        // off now.
        var off = (levelManager.objectsToReset ?? new ReloadOnRespawn[0]).Where(o => !o.gameObject.activeSelf).Select(o => o.gameObject.name);
        // Copies are recognised by the "(Clone)" suffix that Instantiate adds to their names.
        var copies = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject.name).Where(n => n.EndsWith("(Clone)"));
        return status + string.Format(CultureInfo.InvariantCulture, " | player {0} | {1}, {2} | camera x={3:0.0} | screens: {4} | off: {5} | copies: {6}",
            player.gameObject.activeSelf ? string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}) {2}", position.x, position.y, player.currentState) : "hidden",
            ui.livesText.text, ui.UISprite.sprite.name, camera.x, List(screens), List(off), List(copies));
    }

    private static string List(System.Collections.Generic.IEnumerable<string> names)
    {
        return names.Any() ? string.Join(", ", names) : "none";
    }
}

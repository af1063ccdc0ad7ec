/*
 * Drives the game from text commands. Load installs Scenes.Build as the engine's scene builder,
 * builds a level and runs one frame. Do turns each command line into input state, frames, a
 * reflective button call or a printout. Time passes only through Engine.Frame, a 60th of a second
 * per call, so input commands either run frames themselves or set state that the next frame reads.
 * Show reads the engine and the shared state that Scenes leaves, and prints the level, the active
 * panels, the nearby Texts, the player, the level's detail and the saved best scores.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>Does the engine's part for the player: runs the frames and turns the typed commands
/// into input, button clicks and a look at the scene.</summary>
public static class Host
{
    /// <summary>
    /// PlayerPrefs keys that Show prints; a key never saved prints as 0.
    /// </summary>
    static readonly string[] bests = { "best", "bestj", "bestr", "bests", "bestgs", "bestz", "bestrek", "podiumpos" };

    public static void Load(int level)
    {
        Engine.sceneBuilder = Scenes.Build;
        Engine.LoadNow(level);
        // The frame after the build gives the new behaviours their Start before any command runs.
        Engine.Frame();
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on every machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Run(float seconds)
    {
        // 60 frames per second, so "wait 1.5" runs 90 frames, and a value below about 0.0083
        // rounds to none.
        for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame();
    }

    public static void Do(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "wait": Run(Number(w[1])); break;
            // The release needs its own frame: Input.NextFrame reports the button down on the
            // first frame and up on the second.
            case "tap": Input.mouseHeld = true; Engine.Frame(); Input.mouseHeld = false; Engine.Frame(); break;
            // The final frame after the release is what lets scripts see the button come up.
            case "hold": Input.mouseHeld = true; Run(Number(w[1])); Input.mouseHeld = false; Engine.Frame(); break;
            case "press": Input.mouseHeld = true; break;
            case "release": Input.mouseHeld = false; break;
            // Frame clears the key at its end, so GetKeyDown sees it during this one frame only.
            case "key": Input.key = Enum.Parse<KeyCode>(w[1]); Engine.Frame(); break;
            case "axis": Input.horizontal = Number(w[1]); break;
            case "tilt": Input.acceleration = new Vector3(Number(w[1]), 0, 0); break;
            // The words after the target are parsed as bools and passed as the method's arguments,
            // as in "click knopki.Pause true".
            case "click": Click(w[1], w.Skip(2).Select(bool.Parse).Cast<object>().ToArray()); break;
            case "show": Console.Write(Show()); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    /// <summary>A UI button: calls the public method on the scene's active component of that type.</summary>
    static void Click(string target, object[] args)
    {
        string[] parts = target.Split('.');
        // The first behaviour whose short type name matches exactly, with no namespace.
        MonoBehaviour script = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == parts[0]);
        if (script == null) { Console.WriteLine("no active " + parts[0] + " in this scene"); return; }
        script.GetType().GetMethod(parts[1]).Invoke(script, args);
        Engine.Frame();
    }

    public static string Show()
    {
        var s = new StringBuilder();
        s.AppendLine($"level {Application.loadedLevel}, timeScale {Time.timeScale}");
        s.AppendLine("up: " + string.Join(" ", Scenes.panels.Where(p => p != null && p.activeInHierarchy).Select(p => p.name)));
        foreach (Text t in Object.FindObjectsOfType<Text>())
        {
            // The UI's Texts, and those in the world near the player.
            Transform root = t.transform;
            while (root.parent != null) root = root.parent;
            // Texts whose topmost ancestor is named "Canvas", or that lie within 20 units of the
            // player.
            if (root.name == "Canvas" || (Scenes.player != null && Vector3.Distance(t.transform.position, Scenes.player.position) < 20))
                s.AppendLine($"{t.name}: {t.text}" + (t.color.Equals(Color.white) ? "" : " colour " + t.color));
        }
        // "is" binds only a non-null reference, so the "gone" branch relies on Object's own
        // comparison with null.
        if (Scenes.player is Transform player)
            s.AppendLine($"player {player.name}: " + (player == null ? "gone" : player.position.ToString()));
        if (Scenes.detail != null) s.AppendLine(Scenes.detail());
        s.AppendLine("saved: " + string.Join(", ", bests.Select(k => k + " " + PlayerPrefs.GetInt(k))));
        return s.ToString();
    }
}

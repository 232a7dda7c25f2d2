/*
 * Drives the game from a text script. It registers the scenes, loads the menu and runs one frame,
 * then reads commands from standard input until the input ends. Each line is cut at '#', split on
 * spaces, echoed and handed to Play. A command that throws is reported and skipped, so the rest
 * still run.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game on the engine's stand-in: loads the menu, then plays the commands read from
/// standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        // LoadScene only queues the name, and LoadPending at the end of this frame builds the menu
        // before the first command arrives.
        Engine.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // For example, "press space # hold" becomes ["press", "space"]; blank and comment-only
            // lines are skipped without an echo.
            string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                Play(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("skipped '" + line.Trim() + "': " + e.Message);
            }
        }
    }

    static void Play(string[] words)
    {
        switch (words[0])
        {
            // Engine.Run turns seconds into whole frames: at 0.02 s a frame, "wait 1" runs 50
            // frames.
            case "wait": Engine.Run(Number(words[1])); break;
            case "axis": Input.SetAxis(words[1], Number(words[2])); break;
            case "press": Input.SetKey(Enum.Parse<KeyCode>(words[1], true), true); break;
            case "release": Input.SetKey(Enum.Parse<KeyCode>(words[1], true), false); break;
            case "mouse": Input.mousePosition = new Vector3(Number(words[1]), Number(words[2])); break;
            case "click": GameObject.Find(words[1]).GetComponent<Button>().onClick.Invoke(); break;
            case "show": Engine.Show(); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any system locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
}

// The start: does the Unity player's part for the game's two scenes, fed commands on standard input, one a line,
// and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Commands that work answer with Screen; an unknown command, a missing argument or a number that
/// will not parse answers with the Commands usage text instead.
/// </summary>
public static class Host
{
    const string Commands = "Commands: hold S, wait S, click NAME, back, aim DEG";

    public static void Main()
    {
        Console.WriteLine(Boot(Path.Combine(AppContext.BaseDirectory, "playerprefs.txt")));
        string line;
        while (!Engine.QuitCalled && (line = Console.ReadLine()) != null) Console.WriteLine(Command(line));
    }

    public static string Boot(string prefsFile)
    {
        // Invariant culture makes float.Parse read, and ToString("0.00") write, a point as the
        // decimal separator on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Boot(new Dictionary<string, Action> { ["Splash"] = Scenes.Splash, ["Game"] = Scenes.Game }, "Splash", prefsFile);
        // In the first frame each live script gets Start then Update; the second frame lets a
        // scene load asked for in the first one begin.
        Run(2 * Engine.FrameLength);
        return Screen();
    }

    public static string Command(string line)
    {
        // Empty entries are dropped, so extra spaces do no harm, and a blank line gives null and
        // falls to default.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "hold":
                    Engine.Hold(true);
                    Run(float.Parse(words[1]));
                    // Releasing sets Input.up, so the extra Frame is the one in which
                    // GetMouseButtonUp is true; that Frame clears it again.
                    Engine.Hold(false);
                    Engine.Frame();
                    break;
                case "wait":
                    Run(float.Parse(words[1]));
                    break;
                case "click":
                    var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == words[1]);
                    if (button == null) return "No active button " + words[1] + ". " + Commands;
                    if (button.interactable) button.onClick.Invoke();
                    // The click's frame, then one more so that a scene it loads has started.
                    Run(2 * Engine.FrameLength);
                    break;
                case "back":
                    // The key stays in Input.keys for this one Frame, which clears the set at its
                    // end.
                    Engine.Press(KeyCode.Escape);
                    Engine.Frame();
                    break;
                case "aim":
                    // The pose the aim's Animator would show at the moment of the tap.
                    var aim = GameObject.Find("TargetLine");
                    if (aim == null) return "No aim on the screen. " + Commands;
                    aim.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, float.Parse(words[1])));
                    break;
                default:
                    return "Unknown command: " + line + ". " + Commands;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            return "Unknown command: " + line + ". " + Commands;
        }
        return Screen();
    }

    static void Run(float seconds)
    {
        // The frame count is rounded to even: wait 1 runs 50 frames, and wait 0.01 gives 0.5 and
        // runs none; a quit stops the loop early.
        for (int i = 0; i < Math.Round(seconds / Engine.FrameLength) && !Engine.QuitCalled; i++) Engine.Frame();
    }

    public static string Screen()
    {
        var parts = new List<string> { SceneManager.GetActiveScene().name };
        parts.AddRange(UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.gameObject.name + " \"" + t.text + "\""));
        parts.AddRange(UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.sprite != null).Select(i => i.gameObject.name + " [" + i.sprite.name + "]"));
        parts.AddRange(UnityEngine.Object.FindObjectsOfType<Button>().Select(b => "<" + b.gameObject.name + (b.interactable ? ">" : " off>")));
        var stick = GameObject.Find("Line");
        if (stick != null)
        {
            // Stick length is the y scale over ten. The next base is the nearest whose left edge
            // lies right of the foot, printed as its edge distances from the foot: a foot at -2
            // and a base at 0.5 of width 0.6 give next base 2.20 to 2.80.
            float foot = stick.transform.position.x;
            var next = GameObject.FindGameObjectsWithTag("Base").Select(b => b.transform)
                .Where(b => b.position.x - b.lossyScale.x / 2 > foot).OrderBy(b => b.position.x).FirstOrDefault();
            parts.Add("stick " + (stick.transform.localScale.y / 10).ToString("0.00") + (next == null ? "" :
                ", next base " + (next.position.x - next.lossyScale.x / 2 - foot).ToString("0.00") + " to " + (next.position.x + next.lossyScale.x / 2 - foot).ToString("0.00")));
        }
        return string.Join(" | ", parts);
    }
}

/*
 * Drives the game from typed text. Start registers the three scene builders, queues scene 0 and
 * runs one frame so that scene loads and starts. Command reads one line and applies a click or a
 * button change at once. It then runs one or more frames of FrameTime seconds, and for show prints
 * the screen after its frame. A click calls a Clickable's handler directly between frames, while a
 * button change goes through Input, whose down and up marks the scripts see only in the next frame
 * the command runs.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: starts at scene 0 and turns typed commands into clicks, button presses and frames.
/// </summary>
public static class Host
{
    /// <summary>
    /// Each frame adds this many seconds to Time.time, so "wait 4.1" runs 41 frames.
    /// </summary>
    public const float FrameTime = 0.1f;

    /// <summary>
    /// These are the only names press and release accept; one unknown name rejects the whole
    /// command before any button changes.
    /// </summary>
    static readonly string[] InputButtons =
    {
        "HighPunch1", "LowPunch1", "HighBlock1", "LowBlock1", "HighPunch2", "LowPunch2", "HighBlock2", "LowBlock2"
    };

    public static void Start()
    {
        SceneManager.RegisterScenes(Scenes.Menu, Scenes.Selection, Scenes.Fight);
        // LoadLevel only queues the level; the frame that follows loads it at its start and then
        // runs Start on the new behaviours.
        Application.LoadLevel(0);
        SceneManager.RunFrame(FrameTime);
    }

    /// <summary>Runs one typed command and the frame it takes; wait runs as many frames as its seconds take.</summary>
    public static void Command(string line)
    {
        // A blank or all-space line gives no words, so the null case returns without running a
        // frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var frames = 1;
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "click" when words.Length == 2:
                // Find skips objects under an inactive parent, so a button whose panel is hidden
                // reports as not on screen.
                var button = GameObject.Find(words[1])?.GetComponent<Clickable>();
                if (button == null)
                {
                    Console.WriteLine("No button " + words[1] + " on screen.");
                    return;
                }
                button.onClick();
                break;
            // The when clause guards both words, so press or release with no names falls to the
            // help text.
            case "press" or "release" when words.Length > 1:
                var unknown = words.Skip(1).FirstOrDefault(name => !InputButtons.Contains(name));
                if (unknown != null)
                {
                    Console.WriteLine("No input button " + unknown + "; they are " + string.Join(", ", InputButtons) + ".");
                    return;
                }
                foreach (var name in words.Skip(1))
                {
                    // Pressing a button that is already held changes nothing, so it gives no new
                    // down mark.
                    Input.SetButton(name, words[0] == "press");
                }
                break;
            // The invariant culture reads "0.3" with a dot whatever the machine's locale; negative
            // or unparsable seconds fall to the help text.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) && seconds >= 0:
                // Rounding absorbs float error, since 0.3 / 0.1 can come out a hair off 3; "wait
                // 0" or "wait 0.04" still runs one frame.
                frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
                break;
            case "show" when words.Length == 1:
                break;
            default:
                Console.WriteLine("Commands: click NAME, press BUTTON..., release BUTTON..., wait SECONDS, show.");
                return;
        }
        for (var i = 0; i < frames; i++)
        {
            SceneManager.RunFrame(FrameTime);
        }
        // Show prints after the frames, so it lists the state the command's frame left.
        if (words[0] == "show")
        {
            Show();
        }
    }

    /// <summary>Prints what the screen draws: each active sprite and text, identical lines counted, then the buttons.</summary>
    static void Show()
    {
        var lines = UnityEngine.Object.FindObjectsOfType<Component>().Select(Describe).Where(text => text != null);
        Console.WriteLine("-- scene " + Application.loadedLevel + " --");
        // GroupBy keeps first-seen order, and identical lines, such as same-named sprites at the
        // same place, print once with their count.
        foreach (var group in lines.GroupBy(text => text))
        {
            Console.WriteLine(group.Count() > 1 ? group.Key + " x" + group.Count() : group.Key);
        }
        Console.WriteLine("Buttons: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<Clickable>().Select(b => b.name)));
    }

    static string Describe(Component component)
    {
        // Only the direct parent's name is prefixed, as in "EndGameUI/Quit".
        var place = component.transform.parent == null ? component.name : component.transform.parent.name + "/" + component.name;
        switch (component)
        {
            // Sprites print with their world position to at most three decimals, as in "Player1:
            // Fighter1 at (-3, 0)".
            case SpriteRenderer { enabled: true, sprite: not null } renderer:
                var position = renderer.transform.position;
                return place + ": " + renderer.sprite.name + FormattableString.Invariant($" at ({position.x:0.###}, {position.y:0.###})");
            case Image { enabled: true, sprite: not null } image:
                return place + ": " + image.sprite.name;
            // Text is listed whether it is enabled or not, and even when empty.
            case Text text:
                return place + ": \"" + text.text + "\"";
            default:
                return null;
        }
    }
}

/// <summary>An on-screen button: `click NAME` calls its handler while the object is shown.</summary>
public class Clickable : MonoBehaviour
{
    public Action onClick;
}

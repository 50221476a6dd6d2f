// The start: plays the Unity player's part for the game's scripts on the stand-in engine. It loads
// scene 0, reads typed commands and prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each command runs whole frames of 1/60 s through Host. A key or button press therefore shows its
/// effects only after the frames that follow it, which is why every command ends by running at
/// least one frame.
/// </summary>
public static class Program
{
    /// <summary>
    /// Printed for an unknown first word, and also whenever a command's arguments are missing or
    /// fail to parse (see the catch in Main).
    /// </summary>
    const string Commands = "commands: wait S | key Escape|F1..F4 | hold Fire1|Fire2|Fire3|Health S | move H V S | click NAME | show";

    public static void Main(string[] args)
    {
        Scenes.debug = args.Contains("--debug");
        Scenes.Register();
        Host.LoadScene(0);
        // Running one frame after loading scene 0 lets the scene start up before the first command
        // is read.
        Host.Run(1f / 60);
        string line;
        // The loop stops at end of input, or once the game has asked to quit, for example from the
        // exit dialog.
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so repeated spaces are ignored and a blank line gives an
            // empty array, which Run treats as no command.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                // A missing argument (IndexOutOfRangeException from words[i]), a bad number
                // (FormatException) or an unknown key name (ArgumentException from Enum.Parse)
                // prints the usage text. Any other exception is printed in full, and the loop goes
                // on either way.
                Console.WriteLine(e is IndexOutOfRangeException || e is FormatException || e is ArgumentException ? Commands : e.ToString());
            }
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same on every machine locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Run(string[] words)
    {
        // FirstOrDefault yields null for an empty line, and that case does nothing.
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                // Host.Run rounds seconds times 60 to whole frames, so "wait 1.5" runs 90 frames
                // and "wait 0.001" runs none.
                Host.Run(Number(words[1]));
                break;
            case "key":
                Host.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "hold":
                // Hold stores the frame number after the current one, and GetButtonDown compares
                // it with the engine's frame count. The button is then held for the whole wait and
                // removed afterwards.
                Host.Hold(words[1]);
                Host.Run(Number(words[2]));
                Host.Release(words[1]);
                break;
            case "move":
                Move(Number(words[1]), Number(words[2]), Number(words[3]));
                break;
            case "click":
                // The remaining words are rejoined so that labels with spaces, such as "Next
                // level" or "Clear save", can be clicked.
                Click(string.Join(" ", words.Skip(1)));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine(Commands);
                break;
        }
    }

    public static void Move(float horizontal, float vertical, float seconds)
    {
        // Both axes are set before the frames run and zeroed after, so the stick returns to centre
        // once the command ends.
        Host.SetAxis("Horizontal", horizontal);
        Host.SetAxis("Vertical", vertical);
        Host.Run(seconds);
        Host.SetAxis("Horizontal", 0);
        Host.SetAxis("Vertical", 0);
    }

    /// <summary>
    /// Looks for a Text in the object or its children first, then an MLabel. The result is null
    /// when neither exists.
    /// </summary>
    static string Label(GameObject go) => go.GetComponentInChildren<Text>()?.text ?? go.GetComponentInChildren<MLabel>()?.text;

    static bool IsButton(GameObject go) => go.GetComponent<Button>() != null || go.GetComponent<MButton>() != null;

    // An active image over a button, such as a cooldown or an owned mark, takes its clicks.
    static bool Covered(GameObject go) => Enumerable.Range(0, go.transform.childCount)
        .Select(i => go.transform.GetChild(i).gameObject).Any(c => c.activeSelf && c.GetComponent<Image>() != null);

    // Clicks the active button whose name or label is the given text, else the debug GUI button whose
    // label starts with it, and runs one frame.
    public static void Click(string name)
    {
        // Only the first match is clicked. Two active buttons with the same label resolve by their
        // order in the object list. Covered buttons are skipped, so a shop button under its owned
        // mark cannot be clicked.
        var target = Host.Objects.FirstOrDefault(g => g.activeInHierarchy && IsButton(g) && (g.name == name || Label(g) == name) && !Covered(g));
        if (target == null)
        {
            // Without a matching button, the name goes to the debug GUI, and ClickGui runs its own
            // frame.
            Host.ClickGui(name);
            return;
        }
        // A UI Button fires its onClick listeners directly. An MButton instead receives the
        // OnMouseUpAsButton message, which calls its own onClick.
        if (target.GetComponent<Button>() != null)
            target.GetComponent<Button>().onClick.Invoke();
        else
            target.SendMessage("OnMouseUpAsButton");
        Host.Run(1f / 60);
    }

    public static void Show()
    {
        // Host.Objects is a copied list, so objects created or destroyed during the loop do not
        // disturb it.
        foreach (var go in Host.Objects.Where(g => g.activeInHierarchy))
        {
            // A button's Text child also has a Text, but its parent is a button, so the child is
            // skipped. A root object has no parent and tests itself, which the else branch already
            // knows is not a button.
            if (IsButton(go))
                Console.WriteLine("[" + Label(go) + "]" + (Covered(go) ? " (covered)" : ""));
            else if (!IsButton(go.transform.parent?.gameObject ?? go) && (go.GetComponent<Text>() != null || go.GetComponent<MLabel>() != null))
                Console.WriteLine(go.name + ": " + Label(go));
            // Positions are printed for the hero (by tag) and for every enemy (by AICharacter).
            if (go.tag == "Player" || go.GetComponent<AICharacter>() != null)
                Console.WriteLine(go.name + " at " + go.transform.position);
        }
        // Lists the labels that the debug GUI drew.
        foreach (string gui in Host.Gui)
            Console.WriteLine("GUI " + gui);
    }
}

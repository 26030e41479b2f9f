/*
 * Turns one typed line into an action on the running scene and renders the scene as indented text.
 * Run splits the line into words, dispatches on the first word, and for most commands runs a
 * single Engine.Frame() at the end. Find with its recursive Collect, and Show with its recursive
 * overload, walk each root in Engine.RootObjects depth-first and skip inactive subtrees. No state
 * is kept between calls, so every lookup rescans the scene.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The typed commands that play the game: one a line. Each command but show, help and quit runs
/// one frame after it.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Any first word not listed here falls to the default case and returns this text. So does
    /// "help", which has no case of its own.
    /// </summary>
    public const string HELP =
        "frames N | key A|D | touch X Y [FINGER] | release [FINGER] | click NAME [N] | type NAME TEXT | contact NAME NAME | show | quit";

    public static string Run(string line)
    {
        // RemoveEmptyEntries lets runs of spaces act as one separator. A blank line therefore
        // gives no words and returns nothing, without running a frame.
        string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return string.Empty;
        }

        switch (words[0])
        {
            case "frames":
                // The count defaults to 1. This case returns at once, so "frames 3" passes 3 to
                // Engine.Frames and no extra frame is added below.
                Engine.Frames(words.Length > 1 ? int.Parse(words[1]) : 1);
                return string.Empty;
            case "key":
                // The key name is parsed ignoring case, so "key a" and "key A" give the same
                // KeyCode. A missing word throws, and Program.Main prints the exception's message.
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                break;
            case "touch":
                // The finger defaults to 0, so "touch 100 200" means finger 0 at (100, 200).
                Engine.Touch(words.Length > 3 ? int.Parse(words[3]) : 0, new Vector2(Number(words[1]), Number(words[2])));
                break;
            case "release":
                Engine.Release(words.Length > 1 ? int.Parse(words[1]) : 0);
                break;
            case "click":
                // The optional third word is a 1-based index among same-named objects, e.g. "click
                // Close 2" presses the second "Close" in tree order.
                Find(words[1], words.Length > 2 ? int.Parse(words[2]) : 1).GetComponent<Button>().Click();
                break;
            case "type":
                // The text is cut from the raw line rather than rejoined from words, so inner
                // spacing survives. The search starts just after the name, e.g. "type InputField
                // hi   there" sets "hi   there". With no text word the field is cleared.
                Find(words[1], 1).GetComponent<InputField>().text = words.Length > 2 ? line.Substring(line.IndexOf(words[2], line.IndexOf(words[1]) + words[1].Length)).Trim() : string.Empty;
                break;
            case "contact":
                // Each name resolves to its first active match.
                Engine.Contact(Find(words[1], 1), Find(words[2], 1), Vector2.up);
                break;
            case "show":
                return Show();
            case "quit":
                Application.Quit();
                return string.Empty;
            default:
                return HELP + Environment.NewLine;
        }
        // Only key, touch, release, click, type and contact reach this line.
        Engine.Frame();
        return string.Empty;
    }

    private static float Number(string word)
    {
        // InvariantCulture makes "1.5" parse the same under any system locale, including ones that
        // use a comma for decimals.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The n-th active object of that name in the scene, in tree order.
    /// </summary>
    public static GameObject Find(string name, int n)
    {
        // The whole scene is collected before indexing, so n counts across all roots in root
        // order.
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject root in Engine.RootObjects)
        {
            Collect(root.transform, name, found);
        }
        if (found.Count < n)
        {
            // For n = 2 the message ends in " #2"; for n = 1 it ends with the name alone.
            throw new ArgumentException("No active object " + name + (n > 1 ? " #" + n : string.Empty));
        }
        return found[n - 1];
    }

    private static void Collect(Transform transform, string name, List<GameObject> found)
    {
        // activeSelf reads only this object's own flag. Returning here prunes the whole subtree,
        // so a child of an inactive parent is never found.
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        // Names are compared exactly. A parent is added before its children, which gives the tree
        // order that Find indexes into.
        if (transform.name == name)
        {
            found.Add(transform.gameObject);
        }
        foreach (Transform child in transform)
        {
            Collect(child, name, found);
        }
    }

    /// <summary>
    /// The screen: the active objects' tree with their texts, the player's active items and the
    /// audio playing.
    /// </summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder();
        foreach (GameObject root in Engine.RootObjects)
        {
            Show(root.transform, 0, screen);
        }

        // Reads the controller through GameController.INSTANCE, which its Awake sets.
        Player player = GameController.INSTANCE.Player;
        screen.Append("Active items:");
        foreach (InventoryItem inventoryItem in player.Inventory.InventoryItemList)
        {
            if (inventoryItem.IsActive)
            {
                // An item with a positive duration is followed by its remaining time; any other
                // shows only its sprite name.
                screen.Append(" " + inventoryItem.ItemData.Sprite + (inventoryItem.ItemData.Duration > 0 ? " " + Utilities.NiceTime(inventoryItem.TimeLeft) : string.Empty));
            }
        }
        foreach (InstantActiveItem instantActiveItem in player.InstantActiveItemList)
        {
            screen.Append(" " + instantActiveItem.ItemData.Sprite + " " + Utilities.NiceTime(instantActiveItem.TimeLeft));
        }
        screen.AppendLine();

        screen.Append("Audio playing:");
        foreach (AudioSource audioSource in UnityEngine.Object.FindObjectsOfType<AudioSource>())
        {
            if (audioSource.isPlaying)
            {
                // Each playing source appears as its clip name, then its object's name in
                // parentheses, e.g. " Music (GameController)".
                screen.Append(" " + audioSource.clip.name + " (" + audioSource.name + ")");
            }
        }
        screen.AppendLine();
        return screen.ToString();
    }

    private static void Show(Transform transform, int depth, StringBuilder screen)
    {
        GameObject gameObject = transform.gameObject;
        if (!gameObject.activeSelf)
        {
            return;
        }

        // Indentation is two spaces per level, so a root's grandchild is indented four.
        screen.Append(new string(' ', 2 * depth) + gameObject.name);
        // "Untagged" is Unity's default tag, so only tags that were set are printed.
        if (gameObject.tag != "Untagged")
        {
            screen.Append(" [" + gameObject.tag + "]");
        }
        Text text = gameObject.GetComponent<Text>();
        if (text != null && text.text.Length > 0)
        {
            // Newlines become spaces so that each object stays on one line of the dump.
            screen.Append(" \"" + text.text.Replace("\n", " ") + "\"");
        }
        InputField inputField = gameObject.GetComponent<InputField>();
        if (inputField != null)
        {
            // An input field is always shown, as "[]" when it is empty.
            screen.Append(" [" + inputField.text + "]");
        }
        if (gameObject.GetComponent<Rigidbody2D>() != null)
        {
            // Only objects with a Rigidbody2D show their world position.
            screen.Append(" at " + transform.position);
        }
        screen.AppendLine();

        foreach (Transform child in transform)
        {
            Show(child, depth + 1, screen);
        }
    }
}

// The host program's loop: starts the game at its first scene and runs frames on typed commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
    const string Help = "tap NAME[#K] | key KEY | wait SECONDS | send NAME MESSAGE [NUMBER] | show [NAME] | help | quit";

    public Player(string saveFolder)
    {
        Directory.CreateDirectory(saveFolder);
        // ObscuredPrefs rebuilds its file path from Application.persistentDataPath each time it is
        // used, so setting the path here, before any scene runs, puts prefs.txt in the save
        // folder.
        Application.persistentDataPath = Path.GetFullPath(saveFolder);
        // Reset must come before Register, because it clears the builder table and the scene list.
        Engine.Reset();
        Scenes.Register();
        Engine.Load("Splash");
        // Load only queues the scene. This frame builds Splash, wakes its objects and runs their
        // Start and first Update before any command is read.
        Engine.Frame();
    }

    /// <summary>The K-th active object of that name (K from 1), in hierarchy order.</summary>
    public static GameObject Find(string name)
    {
        string[] parts = name.Split('#');
        // "Tile#3" gives k = 3, so two matches are skipped and the third active Tile is returned.
        // With no '#', k is 1. Too few matches give null.
        int k = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        return Engine.Objects().Where(go => go.name == parts[0]).Skip(k - 1).FirstOrDefault();
    }

    /// <summary>Runs one command line; false once the game has quit or the user typed quit.</summary>
    public bool Run(string line)
    {
        // The line splits into at most two parts, the command word and the rest, so "send Cat Add
        // 5" gives "send" and "Cat Add 5". An empty line or one starting with # returns before any
        // frame runs.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        string arg = words.Length > 1 ? words[1] : "";
        int frames = 1;
        switch (words[0])
        {
            case "tap":
                GameObject target = Find(arg);
                if (target == null)
                {
                    Console.WriteLine("Nothing active is called " + arg);
                    break;
                }
                Button button = target.GetComponent<Button>();
                // Listeners run only on an enabled, interactable button. An exception is printed
                // so the session goes on. Tap is recorded either way, so Input and Physics2D see
                // it in the frame that follows.
                if (button && button.enabled && button.interactable)
                {
                    try
                    {
                        button.onClick.Invoke();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Exception in " + arg + ": " + e);
                    }
                }
                Engine.Tap(target);
                break;
            case "key":
                Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                break;
            case "wait":
                // The rate is sixty frames a second. "wait 0.5" runs 30 frames, and "wait 0.001"
                // rounds to 0 and is raised to 1.
                frames = Math.Max(1, (int)Math.Round(double.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) * 60));
                break;
            case "send":
                // A third word, when present, is sent as an int argument; without one the message
                // carries null.
                string[] parts = arg.Split(' ');
                GameObject receiver = Find(parts[0]);
                if (receiver == null) Console.WriteLine("Nothing active is called " + parts[0]);
                else receiver.SendMessage(parts[1], parts.Length > 2 ? (object)int.Parse(parts[2]) : null);
                break;
            case "show":
                GameObject top = arg.Length > 0 ? Find(arg) : null;
                if (arg.Length > 0 && top == null) Console.WriteLine("Nothing active is called " + arg);
                else foreach (GameObject go in top ? Engine.Tree(top).Where(g => g.activeInHierarchy) : Engine.Objects()) Show(go);
                break;
            case "help":
                Console.WriteLine(Help);
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("Unknown command. " + Help);
                break;
        }
        // The loop stops early once a frame sets Engine.quit, as Application.Quit does.
        for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
        return !Engine.quit;
    }

    static void Show(GameObject go)
    {
        int depth = 0;
        for (Transform t = go.transform.parent; t; t = t.parent) depth++;
        string line = new string(' ', depth * 2) + go.name;
        Text text = go.GetComponent<Text>();
        if (text) line += " \"" + text.text + "\"";
        Image image = go.GetComponent<Image>();
        if (image && image.sprite) line += " <" + image.sprite.name + ">";
        Button button = go.GetComponent<Button>();
        if (button) line += button.interactable ? " [button]" : " [button: off]";
        Console.WriteLine(line);
    }
}

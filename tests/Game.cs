using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The player started on an empty save folder of its own, driven by its commands.</summary>
public sealed class Game : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "logoquiz-" + Guid.NewGuid().ToString("N"));
    Player player;

    public Game(params (string key, int value)[] saved)
    {
        Application.persistentDataPath = folder;
        Directory.CreateDirectory(folder);
        foreach (var p in saved) ObscuredPrefs.SetInt(p.key, p.value);
        Start();
    }

    public string Folder { get { return folder; } }

    /// <summary>A fresh start of the program: the scripts' static fields as at launch.</summary>
    public void Start()
    {
        foreach (Type t in typeof(MainMenuUI).Assembly.GetTypes().Where(t => t.Namespace == null && !t.IsGenericTypeDefinition))
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
            if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
        }
        player = new Player(folder);
    }

    /// <summary>Runs the command lines and returns what was printed.</summary>
    public string Do(params string[] lines)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in lines) player.Run(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>From the start to the logo list of level 1.</summary>
    public string ToLogos()
    {
        return Do("wait 3.5", "key Backspace", "tap Play", "wait 1", "tap Level", "wait 1");
    }

    public string Open(int logo)
    {
        return ToLogos() + Do("tap logo_" + logo, "wait 1");
    }

    /// <summary>Taps, for each letter, a tile of that letter that is still free.</summary>
    public void Type(string letters)
    {
        foreach (char c in letters)
        {
            var tiles = Engine.Objects().Where(go => go.name == c + "_buttonLeter").ToList();
            int k = tiles.FindIndex(go => go.GetComponent<Collider2D>().enabled) + 1;
            Do("tap " + c + "_buttonLeter#" + k);
        }
    }

    /// <summary>Fills the slots with the word's letters in reverse order, then empties them.</summary>
    public void Wrong(string word)
    {
        Type(new string(word.Reverse().ToArray()));
        foreach (char c in word) Do("tap " + c + "_fieldAnswer");
    }

    public static GameObject Obj(string name)
    {
        return Player.Find(name);
    }

    public static string Text(string name)
    {
        return Obj(name).GetComponent<Text>().text;
    }

    public static int Pref(string key)
    {
        return ObscuredPrefs.GetInt(key);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }
}

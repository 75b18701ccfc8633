// The start: boots the stand-in engine, registers every scene builder and prefab of player/Scenes,
// loads MainMenu (or the scene named on the command line, as Unity plays the scene that is open,
// with the game state's fields given after it), then reads the user's typed commands from standard
// input, one a line, until the input ends or the game quits. Frames run only as the commands say.
// The engine's trace is printed as it comes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using StandIn;
using UnityEngine;

public static class Program
{
    static void Main(string[] args)
    {
        Host.Tracing = true;
        Host.Boot(Path.Combine(AppContext.BaseDirectory, "prefs"));
        RegisterAll();
        string scene = args.Length > 0 ? args[0] : "MainMenu";
        if (typeof(Program).Assembly.GetType(scene + "Scene") == null)
        {
            Console.WriteLine("no scene " + scene);
            return;
        }
        for (int i = 1; i < args.Length; i++) SetState(args[i]);
        Host.LoadScene(scene);
        string line;
        while (!Host.Quit && (line = Console.ReadLine()) != null) Console.Write(Run(line));
        // The player ends the application and writes the prefs, as Unity's does.
        Host.End();
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Registers each builder of this program: a class named "&lt;Scene&gt;Scene" builds that scene
    /// with its static Build(), one named "&lt;Path&gt;Prefab" the prefab that Resources gives for
    /// that path.
    /// </summary>
    public static void RegisterAll()
    {
        foreach (Type type in typeof(Program).Assembly.GetTypes())
        {
            MethodInfo build = type.GetMethod("Build", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes);
            if (build == null) continue;
            if (type.Name.EndsWith("Scene")) Host.RegisterScene(type.Name.Substring(0, type.Name.Length - 5), (Action)build.CreateDelegate(typeof(Action)));
            if (type.Name.EndsWith("Prefab")) Host.RegisterPrefab(type.Name.Substring(0, type.Name.Length - 6), (Func<GameObject>)build.CreateDelegate(typeof(Func<GameObject>)));
        }
    }

    /// <summary>
    /// Fields that only a purchase or the game's own unlock may set.
    /// </summary>
    static readonly string[] earned = { "levelBought", "levelActivated" };

    /// <summary>
    /// Sets a field of the game's state, given as field=value, for a scene played on its own, as
    /// the state would be on coming to it through the game (e.g. currentHero=HippaBetman); the
    /// purchase and the unlock are not given this way, nor a value that does not fit the field.
    /// </summary>
    static void SetState(string assignment)
    {
        string[] parts = assignment.Split('=', 2);
        FieldInfo field = typeof(C_Game_Controller).GetField(parts[0]);
        Type type = field?.FieldType;
        object value = null;
        if (field != null && parts.Length == 2 && Array.IndexOf(earned, parts[0]) < 0)
        {
            try
            {
                value = type.IsEnum ? Enum.Parse(type, parts[1]) : Convert.ChangeType(parts[1], type, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException || e is OverflowException)
            {
            }
        }
        if (value == null)
        {
            Console.WriteLine("no state " + assignment);
            return;
        }
        field.SetValue(C_Game_Controller.Instance, value);
    }

    /// <summary>
    /// Carries out one typed command and gives back what it prints besides the trace.
    /// </summary>
    public static string Run(string line)
    {
        List<string> words = Words(line);
        if (words.Count == 0) return "";
        string rest = string.Join(" ", words.GetRange(1, words.Count - 1));
        try
        {
            switch (words[0])
            {
                case "wait":
                    Host.RunSeconds(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
                    return "";
                case "tap":
                    Host.Tap(rest);
                    return "";
                case "hold":
                    Host.Hold(rest);
                    return "";
                case "release":
                    Host.Release();
                    return "";
                case "drag":
                    Host.Drag(words[1], words[2]);
                    return "";
                case "away":
                    Host.Away();
                    return "";
                case "key":
                    if (!Enum.TryParse(rest, out KeyCode key)) return "unknown key " + rest + "\n";
                    Host.Key(key);
                    return "";
                case "hit":
                    Host.Hit(words[1], words[2], words.Count > 3 ? float.Parse(words[3], System.Globalization.CultureInfo.InvariantCulture) : 0);
                    return "";
                case "show":
                    return Host.Show(words.Count > 1 ? rest : null);
                default:
                    return "unknown command " + words[0] + "\n";
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentOutOfRangeException)
        {
            return "cannot read " + line + "\n";
        }
        catch (ArgumentException e)
        {
            return e.Message + "\n";
        }
    }

    /// <summary>
    /// The words of a line; a name with spaces may be written in double quotes.
    /// </summary>
    static List<string> Words(string line)
    {
        List<string> words = new List<string>();
        string[] parts = line.Trim().Split('"');
        for (int i = 0; i < parts.Length; i++)
        {
            if (i % 2 == 1) words.Add(parts[i]);
            else words.AddRange(parts[i].Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
        return words;
    }
}

// The host's part, which Unity plays in the game: it runs the frames and turns commands (README) into input.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Engine.Reset clears any earlier objects and input. Register must come before Load, because
    /// Load looks the name up in Engine.Scenes and returns false for an unknown one.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.Load("Main_Menu");
    }

    public static void Execute(string line)
    {
        // Empty entries are dropped, so repeated spaces collapse. The words after the command are
        // rejoined with single spaces, so "click  Open   Shop" still finds "Open Shop".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            // A false from Run and an exception both print the same message, and the input loop
            // goes on. Exceptions include a FormatException from "frames x" and an
            // IndexOutOfRangeException from "mouse 5".
            if (!Run(words[0], string.Join(' ', words.Skip(1)))) Console.WriteLine("can't read: " + line);
        }
        catch (Exception e)
        {
            Console.WriteLine("can't read: " + line + " (" + e.Message + ")");
        }
    }

    static bool Run(string command, string args)
    {
        switch (command)
        {
            case "scene":
                return Engine.Load(args);
            case "type":
                // For "type Password abc 123", Take matches "Password" and hands back "abc 123" as
                // the text, so the text may contain spaces.
                var (field, text) = Take(args);
                if (field?.GetComponent<TMP_InputField>() is not TMP_InputField input) return false;
                input.text = text;
                return true;
            case "click":
                var button = Find(args)?.GetComponent<Button>();
                // Buttons that are inactive or not interactable refuse the click, so a button
                // inside a hidden panel can't be pressed until the panel is shown.
                if (button == null || !button.gameObject.activeInHierarchy || !button.interactable) return false;
                button.onClick.Invoke();
                return true;
            case "down" or "up":
                // Key names are parsed ignoring case, so "space" and "Space" both give
                // KeyCode.Space.
                if (!Enum.TryParse(args, true, out KeyCode key)) return false;
                if (command == "down") Input.Press(key); else Input.Release(key);
                return true;
            case "mouse":
                var xy = args.Split(' ');
                Input.MoveMouse(float.Parse(xy[0]), float.Parse(xy[1]));
                return true;
            case "frames":
                // Each frame lasts 1/60 s before timeScale is applied. A count of zero or less
                // runs no frame but still succeeds.
                for (int i = int.Parse(args); i > 0; i--) Engine.Frame(1f / 60f);
                return true;
            case "hit":
                // The first object is the longest matching name prefix, and all the remaining
                // words must name the second object exactly.
                var (a, other) = Take(args);
                var b = Find(other);
                return a != null && b != null && Engine.Collide(a, b);
            case "show":
                var shown = Find(args);
                if (shown != null) Show(shown);
                return shown != null;
        }
        return false;
    }

    /// An object by name, in the active scene or among those kept across loads; an active one first.
    public static GameObject Find(string name) =>
        Engine.Objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();

    // The object named by the longest run of leading words, and the words after it.
    static (GameObject, string) Take(string args)
    {
        // Prefixes are tried longest first: "Email hello world" tries "Email hello world", then
        // "Email hello", then "Email", which matches and leaves "hello world".
        string[] words = args.Split(' ');
        for (int i = words.Length; i > 0; i--)
        {
            var found = Find(string.Join(' ', words.Take(i)));
            if (found != null) return (found, string.Join(' ', words.Skip(i)));
        }
        return (null, "");
    }

    // As the Inspector shows it.
    static void Show(GameObject go)
    {
        Console.WriteLine($"{go.name} ({(go.activeInHierarchy ? "active" : "inactive")}, tag {go.tag}): position {go.transform.position}, rotation {go.transform.eulerAngles}");
        foreach (var c in go.GetComponents<Component>().Where(c => c is not Transform))
        {
            var type = c.GetType();
            // Public fields include static ones. Properties are only those declared on the
            // component's own class, so inherited ones such as gameObject, transform and name are
            // skipped.
            var members = type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Select(f => f.Name + " = " + Format(f.GetValue(c)))
                .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(p => p.Name + " = " + Format(p.GetValue(c))));
            Console.WriteLine("  " + type.Name + ": " + string.Join(", ", members));
        }
    }

    /// <summary>
    /// The string case must stay ahead of IEnumerable, because a string is also enumerable and
    /// would print as a list of characters. Unity objects go through the overloaded ==, so
    /// destroyed ones print null.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o == null ? "null" : o.name,
        Sound s => s.name,
        string s => "\"" + s + "\"",
        IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]",
        _ => value.ToString()
    };
}

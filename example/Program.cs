using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example host: does the engine's part. It loads the splash, runs frames and takes typed taps
/// from standard input, one a line, printing the screen after each:
///   Type.Method [args]  taps a button bound to that public method of the active Type (or a static one);
///   open NAME / close NAME  turns a named object on or off;
///   toggle NAME  taps a toggle (flips it and calls what it is bound to);
///   wait SECONDS  runs that much game time;
///   quit  ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadFirstScene();
        Engine.Frame();
        PrintScreen(true);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            try
            {
                Do(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("! " + (e is TargetInvocationException ? e.InnerException : e).Message);
                Engine.Frame();
            }
            PrintScreen(true);
        }
    }

    /// <summary>Carries out one typed line, then runs a frame.</summary>
    public static void Do(string line)
    {
        Tap(line);
        Engine.Frame();
    }

    static void Tap(string line)
    {
        string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "wait":
                // Prints the screen whenever it changes while the time runs.
                for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Engine.FrameTime); i > 0; i--)
                {
                    Engine.Frame();
                    PrintScreen(false);
                }
                return;
            case "open":
            case "close":
                Named(rest).SetActive(words[0] == "open");
                return;
            case "toggle":
                Toggle toggle = Named(rest).GetComponent<Toggle>() ?? throw new Exception(rest + " is no toggle");
                toggle.isOn = !toggle.isOn;
                Scenes.onToggle[toggle]();
                return;
        }
        string[] parts = words[0].Split('.');
        if (parts.Length != 2) throw new Exception("unknown command " + words[0]);
        Type type = typeof(Splash).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).FirstOrDefault(t => t.Name == parts[0])
            ?? throw new Exception("unknown type " + parts[0]);
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == words.Length - 1)
            ?? throw new Exception("unknown method " + words[0] + " with " + (words.Length - 1) + " arguments");
        object target = method.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type) ?? throw new Exception("no active " + type.Name);
        object[] args = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum
            ? Enum.Parse(p.ParameterType, words[i + 1])
            : Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(target, args);
    }

    static GameObject Named(string name) =>
        Engine.All().FirstOrDefault(g => g.name == name) ?? throw new Exception("no object named " + name);

    static string[] lastScreen = new string[0];

    /// <summary>
    /// Every active object by name, and on a line of its own what an active text, slider, toggle,
    /// partly filled image or model shows; all of it, or only the lines that changed since the last print.
    /// </summary>
    static void PrintScreen(bool all)
    {
        var active = Engine.All().Where(g => g.activeInHierarchy).ToList();
        string[] screen = new[] { "[screen] " + string.Join(", ", active.Where(g => Shows(g).Length == 0).Select(g => g.name)) }
            .Concat(active.Select(g => (g.name, shows: Shows(g))).Where(s => s.shows.Length > 0).Select(s => "  " + s.name + ": " + s.shows))
            .ToArray();
        foreach (string line in all ? screen : screen.Except(lastScreen)) Console.WriteLine(line);
        lastScreen = screen;
    }

    static string Shows(GameObject g) =>
        g.GetComponent<Text>() is Text text ? text.text
        : g.GetComponent<Slider>() is Slider slider ? slider.value.ToString("0.00", CultureInfo.InvariantCulture)
        : g.GetComponent<Toggle>() is Toggle toggle ? (toggle.isOn ? "on" : "off") + (toggle.interactable ? "" : " (locked)")
        : g.GetComponent<Image>() is Image image && image.fillAmount < 1 ? image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)
        : g.GetComponent<Renderer>()?.material?.name ?? "";
}

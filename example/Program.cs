// The start: registers the scenes, loads the Menu and reads the player's commands until input ends.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    public static void Main()
    {
        // Scenes must be registered before the first load, because LoadScene(0) finds Menu only
        // through the order in which Register adds the scenes.
        Scenes.Register();
        SceneManager.LoadScene(0);
        Console.WriteLine("scene " + Application.loadedLevelName);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries drops runs of spaces, so a blank or all-space line gives no words
            // and is skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // Bad numbers, too few words (words[1] past the end) and failed casts are reported,
            // and the loop goes on; any other exception ends the program.
            try
            {
                // The rest is everything after the first word, trimmed, so names with spaces
                // survive: "  where Main Camera" gives "where" and "Main Camera". IndexOf finds
                // the first word where it stands, since only spaces can come before it.
                Run(words, line.Substring(line.IndexOf(words[0]) + words[0].Length).Trim());
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        // The engine writes the player's prefs when the game quits.
        PlayerPrefs.Save();
    }

    static void Run(string[] words, string rest)
    {
        switch (words[0])
        {
            case "frames":
                // frames N [dt] steps N frames of dt seconds each, 0.02 when dt is not given, then
                // prints the scene and the clock.
                Engine.Step(int.Parse(words[1]), words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0.02f);
                Console.WriteLine("scene " + Application.loadedLevelName + ", time " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
                break;
            case "axis":
                CrossPlatformInputManager.SetAxis("Horizontal", float.Parse(words[1], CultureInfo.InvariantCulture));
                CrossPlatformInputManager.SetAxis("Vertical", float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "click":
                // click name method [arg] sends the message to that object, with the argument
                // typed by Argument, or null when there is none.
                Find(words[1])?.SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null);
                break;
            case "show":
            case "hide":
                // show and hide take the whole rest as the name, and set that object active or
                // inactive.
                Find(rest)?.SetActive(words[0] == "show");
                break;
            case "where":
                GameObject go = Find(rest);
                if (go != null) Console.WriteLine(rest + " at " + go.transform.position);
                break;
            case "screen":
                Screen();
                break;
            default:
                Console.WriteLine("error: unknown command " + words[0]);
                break;
        }
    }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        // A missing object is reported here and null is returned, so each caller skips it through
        // ?. or its null check.
        if (go == null) Console.WriteLine("error: no object " + name);
        return go;
    }

    static object Argument(string word)
    {
        // The parses run in this order: "3" becomes an int, "2.5" a float, "true" a bool, and
        // anything else stays a string.
        if (int.TryParse(word, out int i)) return i;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        if (bool.TryParse(word, out bool b)) return b;
        return word;
    }

    /// <summary>What the screen shows: visible texts, and the fill of each bar.</summary>
    static void Screen()
    {
        Console.WriteLine("scene " + Application.loadedLevelName);
        // A text counts only when it is enabled and its alpha is above zero, so labels kept at
        // alpha 0, such as AddedMoney and WeaponBroken, are left out. Newlines are dropped to keep
        // each label on one line.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            if (text.enabled && text.color.a > 0) Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", ""));
        foreach (StatBar bar in UnityEngine.Object.FindObjectsOfType<StatBar>())
            Console.WriteLine("  " + bar.name + ": " + bar.fillAmount.ToString("F2", CultureInfo.InvariantCulture));
        foreach (Bar bar in UnityEngine.Object.FindObjectsOfType<Bar>())
            Console.WriteLine("  " + bar.name + ": " + bar.Fill);
    }
}

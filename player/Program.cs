// The start: does the engine's part (scenes, resources, frames, clicks) and reads typed commands.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        // Arguments are read in pairs; the bound i + 1 < args.Length keeps a trailing "--data"
        // without a value from indexing past the end, and a later "--data" overrides an earlier
        // one.
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data")
                Application.persistentDataPath = args[i + 1];
        }
        EngineHost.Echo = true;
        // Registration has to come before LoadScene, because building the main menu instantiates
        // the "Screens/TitleScreen" prefab registered here.
        Scenes.Register();
        SceneManager.LoadScene("1_MainMenu");
        EngineHost.Step();
        Console.WriteLine("commands: click NAME, wait SECONDS, show [NAME], quit");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A count of 2 keeps everything after the first space as one argument, so names with
            // spaces such as "Main Camera" stay whole; a blank line yields "", which the empty
            // case ignores.
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : null;
            switch (words[0])
            {
                case "click":
                    GameObject target = EngineHost.FindAny(arg);
                    if (target == null)
                        Console.WriteLine("no active object: " + arg);
                    else if (!EngineHost.Click(target))
                        Console.WriteLine("not interactable: " + arg);
                    EngineHost.Step();
                    break;
                case "wait":
                    float seconds;
                    // The invariant culture makes "0.5" parse with a dot in every locale; a
                    // missing argument is null, fails TryParse and prints the usage.
                    if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                        EngineHost.Wait(seconds);
                    else
                        Console.WriteLine("wait SECONDS");
                    break;
                case "show":
                    // With no name, Show is given null; a name that finds no object prints the
                    // error and shows nothing.
                    GameObject root = arg == null ? null : EngineHost.FindAny(arg);
                    if (arg != null && root == null)
                        Console.WriteLine("no active object: " + arg);
                    else
                        Console.Write(EngineHost.Show(root));
                    break;
                case "quit":
                    return;
                case "":
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
    }
}

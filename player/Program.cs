// The start: it loads scene 0, runs frames of 1/30 s and reads one command a line, then prints
// what a person would see. `quit` or the end of input saves the settings and ends.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "sudoku.prefs");
        Console.WriteLine(View.Show());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            if (line.Trim() == "quit") break;
            Console.WriteLine("> " + line.Trim());
            Console.WriteLine(Command(line) ?? View.Show());
        }
        PlayerPrefs.Save();
        return 0;
    }

    public static void Start(string prefsFile)
    {
        Engine.Reset(prefsFile);
        NGUITools.soundVolume = 1f;
        DialogManager.Instance.Close();
        Engine.sceneBuilder = Scenes.Build;
        Engine.LoadLevel(0);
        Engine.Run(1.5f);
    }

    // Runs one typed command; returns what went wrong, or null.
    public static string Command(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = string.Join(" ", w, 1, w.Length - 1);
        switch (w[0])
        {
            case "tap":
                if (!UICamera.Tap(arg)) return "nothing to tap named " + arg;
                Engine.Run(1f);
                return null;
            case "key":
                if (arg != "escape") return "only the escape key is known";
                Input.down.Add(KeyCode.Escape);
                Engine.Frame();
                Input.down.Clear();
                Input.up.Add(KeyCode.Escape);
                Engine.Frame();
                Input.up.Clear();
                Engine.Run(1f);
                return null;
            case "wait":
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                return null;
            case "pause":
            case "resume":
                Engine.Send("OnApplicationPause", w[0] == "pause");
                Engine.Frame();
                return null;
            case "yes":
            case "no":
                if (!DialogManager.Instance.isOpen) return "no dialog is open";
                DialogManager.Instance.Answer(w[0] == "yes");
                Engine.Frame();
                return null;
            case "screen":
                Screen.width = int.Parse(w[1]);
                Screen.height = int.Parse(w[2]);
                Engine.Frame();
                return null;
            default:
                return "commands: tap NAME, key escape, wait SECONDS, pause, resume, yes, no, screen W H, quit";
        }
    }
}

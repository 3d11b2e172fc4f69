// The host: starts the engine stand-in at the first scene, reads one command a line from stdin and
// prints what each shows. No game rules live here.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // Invariant culture on this thread and new threads makes the parses below and the numbers
        // printed read and write with '.' as the decimal point on any machine, including the
        // int.Parse that has no culture argument.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-data");
        // Without --seed each run gets a different seed, so pass one when runs must repeat.
        int seed = Environment.TickCount;
        string scene = "Title";
        // Arguments are read as flag–value pairs; a trailing flag with no value is ignored, e.g.
        // "--seed 5 --data" sets seed 5 and keeps the default data folder.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--data": data = args[i + 1]; break;
                case "--seed": seed = int.Parse(args[i + 1]); break;
                case "--scene": scene = args[i + 1]; break;
                // An unknown flag exits with code 2 before the engine boots.
                default: Console.Error.WriteLine("usage: [--data DIR] [--seed N] [--scene NAME]"); return 2;
            }
        }
        // Boot must come before LoadScene, which needs the booted engine.
        Engine.Boot(data, seed);
        Engine.LoadScene(scene);
        Console.WriteLine("scene " + Engine.SceneName);
        string line;
        // The loop ends on an engine exit request, end of input, or the "quit" command.
        while (!Engine.ExitRequested && (line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so repeated spaces between words are harmless; only
            // spaces split words.
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with '#' are skipped, so command scripts can hold
            // comments.
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            try
            {
                if (!Run(words)) break;
            }
            catch (Exception e)
            {
                // A bad command, such as a missing argument or an unparsable number, prints its
                // message and the loop goes on with the next line.
                Console.WriteLine("error: " + e.Message);
            }
        }
        // Prefs are saved however the loop ended, before the exception count is printed.
        PlayerPrefs.Save();
        Console.WriteLine("exceptions logged: " + Engine.ExceptionCount);
        return 0;
    }

    /// <summary>
    /// Returns false only for "quit", which stops the read loop in Main.
    /// </summary>
    private static bool Run(string[] w)
    {
        switch (w[0])
        {
            case "frames":
                Engine.Frames(int.Parse(w[1]));
                Console.WriteLine("frame " + Engine.FrameCount + ", scene " + Engine.SceneName);
                break;
            case "wait":
                Engine.Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
                Console.WriteLine("frame " + Engine.FrameCount + ", scene " + Engine.SceneName);
                break;
            case "tap":
                // Words after the method name are joined into one argument, e.g. "tap Shop Buy 3
                // gold" passes "3 gold"; with only three words the argument is null.
                Console.WriteLine(Engine.Tap(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null));
                break;
            case "set":
                // The rest of the line is the value; "set Name" alone passes an empty string.
                Console.WriteLine(Engine.Set(w[1], string.Join(" ", w.Skip(2))));
                break;
            case "key":
                // Enum.Parse is case-sensitive here; an unknown key name throws and is reported as
                // an error.
                Input.PressKey(Enum.Parse<KeyCode>(w[1]));
                Console.WriteLine("key " + w[1] + " down for the next frame");
                break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0);
                Console.WriteLine("mouse " + Input.mousePosition);
                break;
            case "prefs":
                // Keys given on the line print in that order; with none, every stored key prints
                // in ordinal order.
                var keys = w.Length > 1 ? w.Skip(1) : PlayerPrefs.All.Select(kv => kv.Key).OrderBy(k => k, StringComparer.Ordinal).ToList();
                foreach (var k in keys)
                    Console.WriteLine(k + " = " + (PlayerPrefs.All.FirstOrDefault(kv => kv.Key == k).Value ?? "(none)"));
                break;
            case "text":
                // A target like "Panel@Menu" splits at the first '@' into "Panel" and "Menu";
                // without '@' the second part is null.
                var parts = w[1].Split('@', 2);
                var target = Engine.Find(parts[0], parts.Length > 1 ? parts[1] : null);
                // If Engine.Find finds nothing, the whole word is tried as a GameObject name.
                var go = target != null ? target.gameObject : GameObject.Find(w[1]);
                if (go == null) { Console.WriteLine("no active " + w[1]); break; }
                foreach (var (path, text) in Engine.Texts(go)) Console.WriteLine(path + ": " + text);
                break;
            case "scene":
                Console.WriteLine("scene " + Engine.SceneName);
                // Only root objects that are themselves active are listed.
                foreach (var r in Engine.Roots.Where(r => r.activeSelf)) Console.WriteLine("  " + r.name);
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("commands: frames N | wait SECONDS | tap TARGET METHOD [ARG] | set OBJECT VALUE | key KEYCODE | mouse X Y | prefs [KEY...] | text TARGET | scene | quit");
                break;
        }
        return true;
    }
}

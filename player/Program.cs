// The console player: stands in for Unity's player loop and for the user's mouse and keyboard. It loads
// the intro scene, then reads one command a line, running frames between them:
//   frames N                     run N frames
//   send <object> <Method> [arg] call a method by name on the object's scripts (arg: int, float, bool or text)
//   click <object>               click the object (its Button, pointer handlers or OnMouseDown)
//   key <KeyCode>                type a key
//   scene                        print the active scene and its objects
//   quit                         quit (so does the end of the input)
// <object> is a name or a path as GameObject.Find takes it; inactive objects are found too.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    const int kFramesAfterCommand = 1;

    public static int Main(string[] args)
    {
        SceneTable.Register();
        // The load happens at the end of the first frame; the second runs the scene's Start messages.
        Host.LoadScene("PelnovioIntro");
        Host.Step(2);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Run(line);
            Console.Out.Flush();
        }
        Host.Quit();
        return 0;
    }

    static void Run(string line)
    {
        var parts = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
        string command = parts[0].ToLowerInvariant();
        string rest = parts.Length > 1 ? parts[1].Trim() : "";
        bool ran;
        switch (command)
        {
            case "frames":
                if (int.TryParse(rest, out int n) && n >= 0)
                    Host.Step(n);
                else
                    Console.WriteLine("frames needs a number of frames");
                return;
            case "send":
                ran = Send(rest);
                break;
            case "click":
                var target = Find(rest);
                ran = target != null;
                if (ran && !Host.Click(target))
                    Console.WriteLine("nothing took the click on " + target.name);
                break;
            case "key":
                ran = Enum.TryParse(rest, true, out KeyCode key) && Enum.IsDefined(typeof(KeyCode), key);
                if (ran)
                    Host.Key(key);
                else
                    Console.WriteLine("unknown key: " + rest);
                break;
            case "scene":
                Console.Write(Host.Describe());
                return;
            case "quit":
                Host.Quit();
                return;
            default:
                Console.WriteLine("unknown command: " + command);
                return;
        }
        if (ran)
            Host.Step(kFramesAfterCommand);
    }

    // send <object> <Method> [arg]: object names may hold spaces, so the longest leading words that name
    // an object are taken as the object, the next word as the method and the rest as the argument.
    static bool Send(string rest)
    {
        var words = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        for (int count = words.Length - 1; count >= 1; count--)
        {
            var target = Host.FindAny(string.Join(" ", words, 0, count));
            if (target == null)
                continue;
            string method = words[count];
            object arg = count + 1 < words.Length ? ParseArg(string.Join(" ", words, count + 1, words.Length - count - 1)) : null;
            if (!Host.Send(target, method, arg))
                Console.WriteLine("no method " + method + " on " + target.name);
            return true;
        }
        Console.WriteLine(words.Length < 2 ? "send needs an object and a method" : "unknown object: " + rest);
        return false;
    }

    static object ParseArg(string text)
    {
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
            return i;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
            return f;
        if (bool.TryParse(text, out bool b))
            return b;
        return text;
    }

    static GameObject Find(string path)
    {
        var go = path.Length > 0 ? Host.FindAny(path) : null;
        if (go == null)
            Console.WriteLine("unknown object: " + path);
        return go;
    }
}

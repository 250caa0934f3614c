// The console player: stands in for Unity's player loop and for the user's mouse and keyboard. It loads
// the intro scene, then reads one command a line, running frames between them:
//   frames N                     run N frames
//   send <object> <Method> [arg] call a method by name on the object's scripts (arg: int, float, bool or text)
//   click <object>               click the object (its Button, pointer handlers or OnMouseDown)
//   key <KeyCode> [down|up]      type a key, or hold it down / let it up
//   press <object>               press the left button on the object and hold it (OnMouseDown, then OnMouseDrag each frame)
//   release                      release the held button (OnMouseUp, and the click if still on the object)
//   point <x> <y>                move the mouse to screen pixels x, y (origin at the bottom left)
//   hover [object]               move the pointer onto the object (OnMouseEnter, then OnMouseOver each frame), or off
//   scroll <delta>               turn the mouse wheel (the "Mouse ScrollWheel" axis) for the next frame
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
                // key <KeyCode> types the key; key <KeyCode> down|up holds or releases it.
                var keyArgs = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                KeyCode key = KeyCode.None;
                ran = keyArgs.Length >= 1 && keyArgs.Length <= 2 && Enum.TryParse(keyArgs[0], true, out key) && Enum.IsDefined(typeof(KeyCode), key)
                    && (keyArgs.Length == 1 || keyArgs[1] == "down" || keyArgs[1] == "up");
                if (!ran)
                    Console.WriteLine("unknown key: " + rest);
                else if (keyArgs.Length == 1)
                    Host.Key(key);
                else
                    Host.Key(key, keyArgs[1] == "down");
                break;
            case "press":
                var pressed = Find(rest);
                ran = pressed != null;
                if (ran && !Host.Press(pressed))
                    Console.WriteLine("nothing took the press on " + pressed.name);
                break;
            case "release":
                ran = true;
                Host.Release();
                break;
            case "point":
                var xy = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                    && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
                {
                    Host.MousePosition = new Vector3(x, y, 0f);
                    ran = true;
                }
                else
                {
                    Console.WriteLine("point needs x and y in screen pixels");
                    ran = false;
                }
                break;
            case "hover":
                var over = rest.Length > 0 ? Find(rest) : null;
                ran = rest.Length == 0 || over != null;
                if (ran)
                    Host.PointerOver = over;
                break;
            case "scroll":
                ran = float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float delta);
                if (ran)
                    Host.Axis("Mouse ScrollWheel", delta);
                else
                    Console.WriteLine("scroll needs a wheel delta");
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

    // A number that prints back as typed is passed as a number, other text as typed ("1.0" stays text for
    // an InputField; a method taking a number still gets it converted).
    static object ParseArg(string text)
    {
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) && i.ToString(CultureInfo.InvariantCulture) == text)
            return i;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) && f.ToString(CultureInfo.InvariantCulture) == text)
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

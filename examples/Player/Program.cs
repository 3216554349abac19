// The start: plays the engine's part on the stand-in. Loads the level given (else 2, the car selection),
// then reads commands from standard input, runs the frames and prints what they wrote down.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

// PLAYERPREFS names the preferences file. Without it, the program uses PlayerPrefs.txt in the
// current directory, which PlayerPrefs.Save then rewrites.
string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? Path.GetFullPath("PlayerPrefs.txt");
Engine.Reset();
// This must follow Reset, because Reset calls PlayerPrefs.Use(null) and so would drop this file
// and its values.
Engine.UsePrefsFile(prefs);
Console.WriteLine("preferences: " + prefs);
// This is set before Load, whose LoadPending hands the level to LevelLoader; if it were unset,
// every level would stay empty.
Engine.LevelLoader = Scenes.Load;
Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 2);
Print();

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0) continue;
    try
    {
        // The second word is looked up by name, then by tag. An unknown word gives null, and move,
        // rpm or show then fail with the NullReferenceException that is caught below.
        GameObject target = w.Length > 1 ? GameObject.Find(w[1]) ?? GameObject.FindGameObjectWithTag(w[1]) : null;
        switch (w[0])
        {
            case "quit": return;
            case "click":
                // A click takes two frames: the first sees the button go down and the second sees
                // its release, which is the only frame in which GUI.Button answers true.
                Vector3 at = Aim(w);
                Engine.SetMouse(at.x, at.y, true);
                Engine.Frame();
                Engine.SetMouse(at.x, at.y, false);
                Run(1);
                break;
            case "down":
                at = Aim(w);
                Engine.SetMouse(at.x, at.y, true);
                Run(1);
                break;
            case "up":
                // This releases the button where the mouse last was.
                Engine.SetMouse(Input.mousePosition.x, Input.mousePosition.y, false);
                Run(1);
                break;
            case "touch":
                Engine.SetPlatform(RuntimePlatform.Android);
                // Y is flipped from GUI to screen coordinates: at height 640, touch Began 100 40
                // puts the finger at (100, 600). The platform stays Android afterwards.
                Engine.SetTouches(new Touch { phase = Enum.Parse<TouchPhase>(w[1]), position = new Vector2(F(w[2]), Screen.height - F(w[3])) });
                Run(1);
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(w[1]));
                Run(1);
                break;
            case "tilt":
                Engine.SetAcceleration(new Vector3(F(w[1]), 0, 0));
                Run(1);
                break;
            case "wait":
                Run(int.Parse(w[1]));
                break;
            case "move":
                target.transform.position = new Vector3(F(w[2]), F(w[3]), F(w[4]));
                Run(1);
                break;
            case "rpm":
                CarController car = target.GetComponent<CarController>();
                // This sets every wheel listed by the car's CarController, or the named object
                // itself when it has no CarController.
                foreach (Transform wheel in car != null ? car.wheels : new[] { target.transform })
                    Engine.SetRpm(wheel.GetComponent<WheelCollider>(), F(w[2]));
                Run(1);
                break;
            case "show":
                foreach (string s in Engine.Describe(target)) Console.WriteLine(s);
                break;
            case "prefs":
                foreach (string s in Engine.Prefs()) Console.WriteLine(s);
                break;
            default:
                Console.WriteLine("commands: click X Y|NAME, down X Y|NAME, up, touch PHASE X Y, key NAME, tilt X, wait N, move NAME X Y Z, rpm NAME R, show NAME, prefs, quit");
                break;
        }
    }
    catch (Exception e) when (e is NullReferenceException || e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
    {
        // Other exception types are not caught, and they end the program.
        Console.WriteLine("cannot do that: " + line);
    }
}

// The invariant culture makes 0.5 parse the same way in every locale.
static float F(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

// X Y in GUI coordinates (origin top left), or an object's point on the screen through Camera.main.
static Vector3 Aim(string[] w)
{
    // Three words mean X and Y; otherwise w[1] names an object or tag.
    if (w.Length > 2) return new Vector3(F(w[1]), Screen.height - F(w[2]), 0);
    GameObject target = GameObject.Find(w[1]) ?? GameObject.FindGameObjectWithTag(w[1]);
    return Camera.main.WorldToScreenPoint(target.transform.position);
}

static void Run(int frames)
{
    // GuiLines hold only the last frame's lines, while written lines pile up over all frames until
    // TakeWritten empties them.
    Engine.Frames(frames);
    Print();
}

static void Print()
{
    foreach (string s in Engine.GuiLines) Console.WriteLine("gui " + s);
    foreach (string s in Engine.TakeWritten()) Console.WriteLine(s);
}

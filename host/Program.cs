// The start: registers the four scenes (Scenes.cs), loads the one asked for and runs frames on the
// engine stand-in, feeding the command line's input events, then prints the screen and saves.
// dotnet run --project host -- [SCENE] [FRAMES] [EVENT ...]   (see DESIGN.md, "Start")
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
    static readonly string[] SceneNames = { "splash", "downloader", "menu", "oblivion" };

    static int Main(string[] args)
    {
        // Both the default for new threads and the current thread's culture are set to invariant.
        // float.Parse in Numbers then reads "1.5" the same on any machine, and N prints with a
        // dot, which keeps the comma free as the separator inside event values.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

        string scene = args.Length > 0 ? args[0] : "splash";
        // With no second argument the run lasts 600 frames. A zero or negative count passes the
        // check, runs no frame, and still prints the screen once and saves.
        int frames = 600;
        // && binds tighter than ||, so this fails on an unknown scene or on a non-numeric frame
        // count. A digit 0 to 3 passes the check and is handed to LoadScene as the digit string
        // itself.
        if (!SceneNames.Contains(scene) && !(int.TryParse(scene, out int index) && index >= 0 && index < SceneNames.Length)
            || args.Length > 1 && !int.TryParse(args[1], out frames))
            return Usage("unknown scene or frame count");
        var events = new List<(int frame, Func<bool> feed)>();
        // Every argument from the third on is one event. For "30:click:100,200", Split gives
        // ["30","click","100,200"], so the event feeds before frame 30.
        foreach (string e in args.Skip(2))
        {
            string[] parts = e.Split(':');
            // Events are parsed before any scene loads, so one bad event stops the run with exit
            // code 2. A missing part gives IndexOutOfRangeException and an unknown key name gives
            // ArgumentException; both land in the catch below.
            try { events.Add((int.Parse(parts[0]), Parse(parts))); }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is IndexOutOfRangeException)
            {
                return Usage("bad event " + e);
            }
        }

        Engine.Log = Console.Out;
        // Register comes first so that the name passed to LoadScene has a builder.
        Scenes.Register();
        Engine.LoadScene(scene);
        // Frames count from 1, so an event for frame 0, or for a frame past the count, never
        // feeds.
        for (int frame = 1; frame <= frames; frame++)
        {
            bool screen = false;
            // Several events on one frame feed in command-line order, all before RunFrame. Their
            // input is therefore in place for that frame, and one "screen" event among them is
            // enough to print after it.
            foreach (var e in events.Where(e => e.frame == frame)) screen |= e.feed();
            Engine.RunFrame();
            if (screen) PrintScreen();
            // A quit ends the loop early, but the final print and the save below still run.
            if (Engine.QuitRequested) break;
        }
        PrintScreen();
        PlayerPrefs.Save();
        return 0;
    }

    static int Usage(string problem)
    {
        Console.Error.WriteLine(problem);
        Console.Error.WriteLine("usage: host [splash|downloader|menu|oblivion|0-3] [FRAMES] [EVENT ...]");
        Console.Error.WriteLine("events: F:key:NAME F:click:X,Y F:touch:ID:began|moved|ended:X,Y F:tilt:X,Y,Z F:move:NAME:X,Y,Z F:turn:NAME:X,Y,Z F:screen");
        // Main returns this 2 as the process exit code.
        return 2;
    }

    // Reads one event into what it does before its frame's RunFrame; that returns true for a
    // screen print after the frame.
    static Func<bool> Parse(string[] p)
    {
        // p[0], the frame, was already read by Main, so the kind is p[1].
        switch (p[1])
        {
            case "key":
            {
                // Case is ignored, so "space" and "Space" give the same key.
                KeyCode key = Enum.Parse<KeyCode>(p[2], true);
                return () => { Engine.PressKey(key); return false; };
            }
            case "click":
            {
                float[] v = Numbers(p[2], 2);
                return () => { Engine.Click(v[0], v[1]); return false; };
            }
            case "touch":
            {
                int id = int.Parse(p[2]);
                // Any phase other than these three throws FormatException, which Main reports as a
                // bad event.
                var phase = p[3] switch { "began" => TouchPhase.Began, "moved" => TouchPhase.Moved, "ended" => TouchPhase.Ended, _ => throw new FormatException() };
                float[] v = Numbers(p[4], 2);
                return () => { Engine.Touch(id, phase, v[0], v[1]); return false; };
            }
            case "tilt":
            {
                Vector3 v = Vec(p[2]);
                return () => { Engine.Tilt(v); return false; };
            }
            case "move":
            case "turn":
            {
                string name = p[2];
                Vector3 v = Vec(p[3]);
                bool move = p[1] == "move";
                return () =>
                {
                    // The object is looked up when the event feeds, not when it is parsed, so
                    // objects created or activated in earlier frames can be found. Inactive
                    // templates with the same name are skipped. The message shows Engine.Frame + 1
                    // because the feed runs before this frame's RunFrame.
                    GameObject target = Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
                    if (target == null) Console.WriteLine($"[frame {Engine.Frame + 1}] no active object named {name}");
                    else if (move) target.transform.position = v;
                    else target.transform.eulerAngles = v;
                    return false;
                };
            }
            // This event changes nothing in the scene; it only asks for a print after its frame.
            case "screen": return () => true;
            default: throw new FormatException();
        }
    }

    static float[] Numbers(string text, int count)
    {
        // "1,2" with count 2 gives [1,2]. "1,2,3" has the wrong count and throws FormatException,
        // and an empty part makes float.Parse throw.
        float[] v = text.Split(',').Select(float.Parse).ToArray();
        if (v.Length != count) throw new FormatException();
        return v;
    }

    static Vector3 Vec(string text)
    {
        float[] v = Numbers(text, 3);
        return new Vector3(v[0], v[1], v[2]);
    }

    /// <summary>
    /// Rounds to two places, so 0.456 prints as 0.46.
    /// </summary>
    static string N(float f) => (Math.Round(f, 2) + 0.0).ToString(); // + 0.0 turns -0 into 0
    /// <summary>
    /// Math.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
    /// </summary>
    static int Px(float f) => (int)Math.Round(f);
    /// <summary>
    /// A null text prints as empty. Newlines are escaped so each record stays on one output line.
    /// </summary>
    static string Plain(string text) => (text ?? "").Replace("\n", "\\n");

    static void PrintScreen()
    {
        Console.WriteLine($"== screen (frame {Engine.Frame}, scene {Engine.SceneName}) ==");
        foreach (GuiRecord r in Engine.GuiRecords)
            Console.WriteLine($"{r.Kind} [{Px(r.Rect.x)},{Px(r.Rect.y)},{Px(r.Rect.width)},{Px(r.Rect.height)}] {Plain(r.Text)}");
        // Only objects active in the hierarchy are listed, so inactive templates and their
        // children never appear in the object, text mesh or texture lines.
        var active = Engine.Objects.Where(g => g.activeInHierarchy).ToList();
        foreach (GameObject g in active)
            if (g.GetComponent<TextMesh>() is TextMesh t) Console.WriteLine($"textmesh {g.name}: {Plain(t.text)}");
        foreach (GameObject g in active)
            if (g.GetComponent<GUITexture>() is GUITexture t && t.enabled) Console.WriteLine($"guitexture {g.name}: alpha {N(t.color.a)}");
        Color c = RenderSettings.fogColor;
        Console.WriteLine("fog " + (RenderSettings.fog ? "on" : "off"));
        Console.WriteLine($"fog colour {N(c.r)},{N(c.g)},{N(c.b)},{N(c.a)}");
        Console.WriteLine("skybox " + (RenderSettings.skybox?.name ?? "none"));
        foreach (Material m in Engine.Materials)
            Console.WriteLine($"material {m.name}: texture {m.mainTexture?.name ?? "none"} tiling {N(m.mainTextureScale.x)},{N(m.mainTextureScale.y)}");
        // GroupBy keeps the order in which names first appear. A name held by several objects
        // prints a count instead of a position, so the three AmbientDrone objects print as "object
        // AmbientDrone x3".
        foreach (var group in active.GroupBy(g => g.name))
        {
            Vector3 p = group.First().transform.position;
            // This counts the objects in the group whose Renderer exists and is disabled; objects
            // with no Renderer are not counted.
            int off = group.Count(g => g.GetComponent<Renderer>() is Renderer r && !r.enabled);
            Console.WriteLine((group.Count() > 1 ? $"object {group.Key} x{group.Count()}" : $"object {group.Key} ({N(p.x)},{N(p.y)},{N(p.z)})")
                + (off > 0 ? $", renderer off {off}" : ""));
        }
        foreach (var s in Engine.Sounds) Console.WriteLine($"sound {s.Key} x{s.Value}");
    }
}

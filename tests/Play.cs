// Runs the start (host/) as a player would, each run a process of its own with its own saved
// data, and reads back what the player sees and keeps.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static string NewHome()
    {
        string home = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(home);
        return home;
    }

    // Runs `host SCENE FRAMES EVENTS...`; www is the game server's base URL, or null for none
    // (then a closed port on this machine, so the game finds no connection).
    public static string RunWith(string home, string www, params string[] args) => RunSeeded(7, home, www, args);

    public static string RunSeeded(int seed, string home, string www, params string[] args)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = home };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "host.dll"));
        foreach (string a in args) start.ArgumentList.Add(a);
        start.Environment["UNITY_HOME"] = home;
        start.Environment["UNITY_SEED"] = seed.ToString();
        start.Environment["UNITY_WWW_BASE"] = www ?? "http://127.0.0.1:9";
        using Process p = Process.Start(start);
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output + p.StandardError.ReadToEnd();
    }

    public static string Run(string home, params string[] args) => RunWith(home, null, args);

    // A home with the save that the menu writes at a first start, then the given keys changed.
    public static string SavedHome(params (string key, object value)[] changes)
    {
        string home = NewHome();
        Run(home, "menu", "1");
        Save(home, changes);
        return home;
    }

    public static void Save(string home, params (string key, object value)[] changes)
    {
        var lines = File.ReadAllLines(Path.Combine(home, "PlayerPrefs.txt")).ToList();
        foreach (var (key, value) in changes)
        {
            lines.RemoveAll(l => l.StartsWith(key + "\t"));
            lines.Add(string.Join("\t", key, value is int ? "int" : "float", Convert.ToString(value, CultureInfo.InvariantCulture)));
        }
        File.WriteAllLines(Path.Combine(home, "PlayerPrefs.txt"), lines);
    }

    public static float Pref(string home, string key)
    {
        string line = File.ReadAllLines(Path.Combine(home, "PlayerPrefs.txt")).FirstOrDefault(l => l.StartsWith(key + "\t"));
        return line == null ? float.NaN : float.Parse(line.Split('\t')[2], CultureInfo.InvariantCulture);
    }

    // The last screen print of a run's output.
    public static string Screen(string output) => output.Substring(output.LastIndexOf("== screen"));

    // The screen printed after the given frame.
    public static string Screen(string output, int frame) =>
        Regex.Match(output, $@"(?s)== screen \(frame {frame},.*?(?=== screen|$)").Value;

    // An object's position on a screen, or how many of that name are active.
    public static float[] Pos(string screen, string name) =>
        Regex.Match(screen, $@"\nobject {Regex.Escape(name)} \(([^)]*)\)").Groups[1].Value.Split(',')
            .Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();

    public static int Count(string screen, string name)
    {
        Match m = Regex.Match(screen, $@"\nobject {Regex.Escape(name)} (x(\d+)|\()");
        return !m.Success ? 0 : m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 1;
    }

    // Clones of a kind: jets, bombers and power plants come from two templates each (Jet1, Jet2).
    public static int Kind(string screen, string kind) =>
        Count(screen, kind + "(Clone)") + Count(screen, kind + "1(Clone)") + Count(screen, kind + "2(Clone)");

    public static string[] Lines(string screen, string start) =>
        screen.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith(start)).ToArray();
}

// The game server stand-in, started on a free port for the tests that need it.
public sealed class Server : IDisposable
{
    readonly Process process;
    public readonly string Url;
    public readonly string Data = Play.NewHome();

    public Server()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port;
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "GameServer.dll"));
        start.ArgumentList.Add(port.ToString());
        start.Environment["GAMESERVER_DATA"] = Data;
        process = Process.Start(start);
        while (!(process.StandardOutput.ReadLine() ?? "listening").StartsWith("listening")) { }
        process.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
    }

    public void Dispose()
    {
        process.Kill();
        process.WaitForExit();
    }
}

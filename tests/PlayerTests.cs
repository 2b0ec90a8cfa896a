using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

public class PlayerTests
{
    // Job 19 (and the crash fix): flying into a level component costs 800 to 1200 health, which the
    // HUD's first line shows. The crash site is a mountain out of the base station's repair range,
    // read from the scene save that the level writes once loading ends.
    [Fact]
    public void CrashIntoALevelComponentCostsHealth()
    {
        string home = Play.SavedHome();
        Play.Run(home, "oblivion", "130");
        float[] mountain = File.ReadAllLines(Path.Combine(home, "save_1.xml"))
            .Where(l => l.StartsWith("Mountain"))
            .Select(l => l.Split(',').Skip(1).Take(3).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray())
            .Where(p => Math.Sqrt(p[0] * p[0] + p[2] * p[2]) > 1600)
            .OrderBy(p => Math.Abs(p[0]) + Math.Abs(p[2])).First();
        string output = Play.Run(home, "oblivion", "740", $"700:move:Player:{mountain[0]},{mountain[1]},{mountain[2]}");
        Assert.Contains("on Collosion Whit Level Object", output);
        int health = int.Parse(Play.Lines(Play.Screen(output), "textmesh HUD_Stores: ")[0].Split(' ', '\\')[2]);
        Assert.InRange(health, 3200 - 1200, 3200 - 800);
    }
}

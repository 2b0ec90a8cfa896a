using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests
{
    // Components each style asks for at full quality: loading is over after that many frames.
    static readonly int[] Components = { 1, 120, 120, 55, 150, 40, 1, 15, 120, 190, 200 };
    static readonly string[] Walls = { "Floor", "Water", "StaticHoriziontMountains", "Tat" };

    static string Inv(FormattableString s) => FormattableString.Invariant(s);


    static string Text(string screen, string mesh) => Play.Lines(screen, $"textmesh {mesh}: ")[0].Substring(mesh.Length + 11);
    static bool Shows(string screen, string name) => screen.Contains($"\nobject {name} ");

    static int Mountains(string screen) => Play.Count(screen, "Mountain1(Clone)") + Play.Count(screen, "Mountain2(Clone)") + Play.Count(screen, "Mountain3(Clone)");
    static float[] Numbers(string text) => text.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
    static string At(float[] p) => string.Join(",", p.Select(v => v.ToString(CultureInfo.InvariantCulture)));
    static float Flat(float[] p, float x, float z) => MathF.Sqrt((p[0] - x) * (p[0] - x) + (p[2] - z) * (p[2] - z));
    static float Turn(string screen) => Play.Pos(screen, "RaycastPos")[0] - Play.Pos(screen, "Player")[0];

    // Component positions from the level's scene save.
    static float[][] Placed(string home, int style) => File.ReadAllLines(Path.Combine(home, $"save_{style}.xml"))
        .Where(l => l.StartsWith("Mountain")).Select(l => Numbers(string.Join(",", l.Split(',').Skip(1).Take(3)))).ToArray();

    // A component ahead of the launch, beyond the base station's repair and near enough to the respawn point for its collider.
    static float[] CrashSite(string home)
    {
        Play.Run(home, "oblivion", "120");
        return Placed(home, 1).Where(p => p[2] > 1600).OrderBy(p => Flat(p, 0, -600)).First();
    }

    // Job 13: style 3 at Mid quality: snowfield fog and skybox, the floor texture tiled 4x4 on the mountains, water shown, 0.9 of 55 components.
    [Fact]
    public void StyleThreeAtMidQuality()
    {
        string s = Play.Screen(Play.Run(Play.SavedHome(("levelstyle", 3), ("GraphicQualitySetting", 1)), "oblivion", "60"));
        Assert.Contains("fog on\nfog colour 0.84,0.88,0.93,1\nskybox Skybox_Container[1]\n", s);
        foreach (string m in new[] { "MountainMaterial", "MountainMaterial2", "MountainMaterial3", "FloorMaterial" })
            Assert.Contains($"material {m}: texture Snowfield_Floor_Texture tiling {(m == "FloorMaterial" ? "1,1" : "4,4")}", s);
        Assert.Equal("Floor Water Tat", string.Join(" ", Walls.Where(w => Shows(s, w))));
        Assert.Equal(48, Mountains(s));
    }

    // Job 13 rule: each style's fog, skybox, mountain tiling, shown objects, components (two fewer clones) and height spread;
    // where the base's mount is hidden the base stands at the respawn point, and the floor detail's renderer is off with the floor (job 32).
    [Theory]
    [InlineData(1, 0, "on", "0.8,0.7,0.52,1", 0, "1,1 1,1 1,1", "Floor Tat", 118, 0)]
    [InlineData(2, 0, "on", "0.84,0.88,0.93,1", 1, "1,1 1,1 1,1", "Floor Tat", 118, 0)]
    [InlineData(3, 0, "on", "0.84,0.88,0.93,1", 1, "4,4 4,4 4,4", "Floor Water Tat", 53, 0)]
    [InlineData(4, 0, "on", "0.62,0.72,0.64,1", 0, "4,4 1,1 4,4", "Floor StaticHoriziontMountains Tat", 148, 0)]
    [InlineData(5, 2, "on", "0.5,0.6,0.7,1", 0, "1,1 1,1 1,1", "Floor Tat", 28, 0)]
    [InlineData(6, 0, "off", "0.3,0.32,0.45,1", 6, "8,8 8,8 8,8", "", 0, 0)]
    [InlineData(7, 0, "on", "0.84,0.88,0.93,1", 1, "1,1 1,1 1,1", "Floor Tat", 13, 0)]
    [InlineData(8, 0, "on", "0.12,0.14,0.22,1", 4, "1,1 1,1 0.1,0.1", "", 118, 1000)]
    [InlineData(9, 2, "off", "0.12,0.14,0.22,1", 4, "0.1,0.1 0.1,0.1 0.1,0.1", "", 140, 3000)]
    [InlineData(10, 0, "off", "0.12,0.14,0.22,1", 5, "1,1 1,1 1,1", "", 198, 8000)]
    public void LevelStyle(int style, int quality, string fog, string colour, int skybox, string tiling, string shown, int clones, int spread)
    {
        string home = Play.SavedHome(("levelstyle", style), ("GraphicQualitySetting", quality));
        string s = Play.Screen(Play.Run(home, "oblivion", Math.Max(clones + 5, 60).ToString()));
        Assert.Contains($"fog {fog}\nfog colour {colour}\nskybox Skybox_Container[{skybox}]\n", s);
        Assert.Equal(tiling, string.Join(" ", new[] { "", "2", "3" }.Select(n => Regex.Match(s, $@"material MountainMaterial{n}: texture \S+ tiling (\S+)").Groups[1].Value)));
        Assert.Equal(shown, string.Join(" ", Walls.Where(w => Shows(s, w))));
        Assert.Equal(clones, Mountains(s));
        Assert.Equal(shown.Contains("Tat") ? new[] { 0f, 60, 0 } : new[] { 0f, 250, -600 }, Play.Pos(s, "BigTat"));
        Assert.Equal(!shown.Contains("Floor"), s.Contains("\nobject FloorDetail (0,0,0), renderer off 1"));
        Assert.InRange(Placed(home, style).Select(p => Math.Abs(p[1])).DefaultIfEmpty().Max(), spread * 0.8f, spread);
    }

    // Job 13: in style 8 the base, moved to the respawn point, is the one tagged object left out of the HUD's power plant count.
    [Fact]
    public void StyleEightCountsEveryPowerPlant()
    {
        string s = Play.Screen(Play.Run(Play.SavedHome(("levelstyle", 8)), "oblivion", "520"));
        Assert.Equal(Play.Kind(s, "PowerPlant"), int.Parse(Text(s, "HUD_Counts").Split("\\n")[3]));
    }

    // Job 14: a clone a frame while "Loading" shows, then loading ends and the scene save is written; the components 10000
    // or more from the ship have their renderer off; a component near the ship collides, a far one has no collider; the
    // structures shown follow the ship.
    [Fact]
    public void LevelGeneration()
    {
        string home = Play.SavedHome();
        string output = Play.Run(home, "oblivion", "130", "60:screen");
        Assert.Equal(60, Mountains(Play.Screen(output, 60)));
        Assert.True(Shows(Play.Screen(output, 60), "Loading"));
        string loaded = Play.Screen(output);
        Assert.False(Shows(loaded, "Loading"));
        Assert.Equal(118, Mountains(loaded));
        Assert.Equal(118, Placed(home, 1).Length);
        int off = Regex.Matches(loaded, @"\nobject Mountain\d\(Clone\) x\d+, renderer off (\d+)").Sum(m => int.Parse(m.Groups[1].Value));
        Assert.Equal(Placed(home, 1).Count(p => Vector3.Distance(new Vector3(p[0], p[1], p[2]), new Vector3(0, 250, -600)) >= 10000), off);
        float[] near = CrashSite(home), far = Placed(home, 1).First(p => Flat(p, 0, -600) > 4000);
        output = Play.Run(home, "oblivion", "790", $"300:move:Player:{At(near)}", $"310:move:Player:{At(far)}", "700:move:Player:8000,300,8000", "690:screen");
        Assert.Contains("[frame 300] on Collosion", output);
        Assert.DoesNotContain("[frame 310] on Collosion", output);
        string[] kinds = { "Tower(Clone)", "Hangar(Clone)", "Antenna(Clone)" };
        Assert.NotEqual(kinds.Select(k => Play.Count(Play.Screen(output, 690), k)), kinds.Select(k => Play.Count(Play.Screen(output), k)));
    }

    // Job 15: the menu's save sets the drone's stores, fleet and habitat tech (two more drones), and the
    // counts of a VR-off hard mission with its objective; jets, bombers and plants come from each of their templates.
    [Fact]
    public void MissionSetupFromTheSave()
    {
        string home = Play.SavedHome(("health", 5000f), ("gun_storage", 150f), ("rocket_storage", 70f),
            ("electric_storage", 80f), ("VRMode", 0), ("difficulty", 3), ("tech_hab", 2), ("tech_fle", 3));
        string s = Play.Screen(Play.Run(home, "oblivion", "152", "150:key:Escape"));
        Assert.Equal("5000\\n150\\n70\\n80\\n", Text(s, "HUD_Stores"));
        Assert.Equal("11 22 4 3", string.Join(" ", new[] { "Jet", "Bomber", "FlyCarrier", "PowerPlant" }.Select(k => Play.Kind(s, k))));
        Assert.All(new[] { "Jet2(Clone)", "Bomber2(Clone)", "PowerPlant2(Clone)" }, n => Assert.NotEqual(0, Play.Count(s, n)));
        Assert.True(Shows(s, "HelperDrone1") && Shows(s, "HelperDrone2"));
        Assert.Contains("Avaiable Drones: 5 /", Text(s, "HUD_Info"));
        Assert.Contains("Search and eliminate all bomber", Text(s, "HUD_Objective"));
    }

    // Job 15 rule: per style and difficulty (with the VR and quality factor): jets, bombers, carriers, drone bases,
    // harvesters, ultimates and power plants, and the objective.
    [Theory]
    [InlineData(1, 0, 1, 0, "5 12 0 0 0 0 3", "eliminate all bomber")]
    [InlineData(2, 2, 0, 0, "10 16 3 2 0 0 3", "eliminate all bomber")]
    [InlineData(3, 3, 1, 1, "7 11 4 4 3 0 3", "eliminate all bomber")]
    [InlineData(4, 1, 0, 1, "6 13 0 3 3 0 3", "eliminate all bomber")]
    [InlineData(5, 0, 1, 2, "3 7 1 0 0 0 3", "eliminate all bomber")]
    [InlineData(6, 2, 0, 2, "7 14 3 2 3 0 6", "eliminate all bomber")]
    [InlineData(7, 1, 1, 0, "8 11 3 2 2 0 3", "eliminate all bomber")]
    [InlineData(9, 0, 0, 0, "10 13 2 1 1 0 0", "Clear the sector")]
    [InlineData(10, 3, 1, 0, "10 14 5 4 4 1 0", "Clear the sector")]
    public void MissionCounts(int style, int difficulty, int vr, int quality, string counts, string objective)
    {
        string home = Play.SavedHome(("levelstyle", style), ("difficulty", difficulty), ("VRMode", vr), ("GraphicQualitySetting", quality));
        string output = Play.Run(home, "oblivion", Components[style].ToString(), "1:screen");
        string[] kinds = { "Jet", "Bomber", "FlyCarrier", "FlyDroneBase", "FlyHarvester", "Ultimate", "PowerPlant" };
        Assert.Equal(counts, string.Join(" ", kinds.Select(k => Play.Kind(Play.Screen(output, 1), k))));
        Assert.Contains(objective, Text(Play.Screen(output), "HUD_Objective"));
    }

    // Job 16: with 100 health each crash loses a drone; the last one lost is game over, and the game returns to the menu
    // with the game time saved and no rank; the HUD counts what is active.
    [Fact]
    public void GameOverWhenNoDronesAreLeft()
    {
        string home = Play.SavedHome(("difficulty", 3), ("health", 100f), ("GraphicQualitySetting", 2));
        string m = At(CrashSite(home));
        string output = Play.Run(home, "oblivion", "3160", "200:screen", $"700:move:Player:{m}", $"1250:move:Player:{m}",
            $"1800:move:Player:{m}", $"2350:move:Player:{m}", "2352:screen");
        string s = Play.Screen(output, 200);
        Assert.StartsWith(string.Join("\\n", new[] { "Jet", "Bomber", "FlyCarrier", "PowerPlant" }.Select(k => Play.Kind(s, k))), Text(s, "HUD_Counts"));
        s = Play.Screen(output, 2352);
        Assert.Equal("\\nYou lost all of your avaiable drones.", Text(s, "HUD_Objective"));
        Assert.True(Shows(s, "GameStateIndicator_GameOver"));
        Assert.Contains("[frame 3105] scene loaded: menu", output);
        Assert.Equal(0, Play.Pref(home, "rank"));
        Assert.True(Play.Pref(home, "stat_lastgametime") > 0);
    }

    // Job 16 rule: with nothing to fight (a save without a level style) the mission succeeds after 1000 frames, shows the
    // session statistics, then adds rank and points by difficulty, counts the mission, saves its kills (none) and game
    // time, and returns to the menu.
    [Theory]
    [InlineData(0, 0.5f, 0.5f)]
    [InlineData(1, 1f, 2f)]
    [InlineData(2, 4f, 3f)]
    [InlineData(3, 8f, 6f)]
    public void SuccessRewardsByDifficulty(int difficulty, float rank, float points)
    {
        string home = Play.SavedHome(("levelstyle", 0), ("difficulty", difficulty));
        string output = Play.Run(home, "oblivion", "1805", "1100:screen");
        string s = Play.Screen(output, 1100);
        Assert.Contains(Inv($"rank increased by {rank} \\n You got {points} upgrade point"), Text(s, "HUD_Objective"));
        Assert.Contains($"Avaiable Drones: {6 - difficulty} / {6 - difficulty}", Text(s, "HUD_Info"));
        Assert.True(Shows(s, "GameStateIndicator_MissionSucessfull"));
        Assert.Contains("scene loaded: menu", output);
        Assert.Equal(rank, Play.Pref(home, "rank"));
        Assert.Equal(5 + points, Play.Pref(home, "upgradepoints"));
        Assert.Equal(1, Play.Pref(home, "stat_missioncompletted"));
        Assert.Equal(0, Play.Pref(home, "stat_totalkill"));
        Assert.True(Play.Pref(home, "stat_totalgametime") > 0);
    }

    // Job 17: held at the respawn point through the charge; the throttle flies it forward and the second stick sideways;
    // it turns toward the head's yaw; back asks, a tap cancels; out of the area it is warned and reset; water follows;
    // back twice leaves for the menu.
    [Fact]
    public void PlayerFlight()
    {
        string home = Play.SavedHome(("levelstyle", 3));
        string output = Play.Run(home, "oblivion", "1070", "300:screen", "650:touch:0:began:300,400", "650:touch:1:began:900,400",
            "651:touch:1:moved:1028,400", "700:touch:0:ended:300,400", "700:touch:1:ended:1028,400", "750:screen", "760:turn:Head:0,90,0",
            "800:key:Escape", "801:screen", "805:click:640,360", "806:screen", "830:screen", "840:move:Player:13000,300,0", "855:screen",
            "1000:move:Player:9600,300,0", "1060:screen", "1060:key:Escape", "1061:key:Escape");
        Assert.Contains("ENGINE CHARGE FOR LAUNCH", Text(Play.Screen(output, 300), "HUD_Info"));
        Assert.Equal(new float[] { 0, 250, -600 }, Play.Pos(Play.Screen(output, 300), "Player"));
        float[] p = Play.Pos(Play.Screen(output, 750), "Player");
        Assert.True(p[0] > 20 && p[2] > 0);
        Assert.StartsWith("| DO YOU WANT TO LEAVE THE GAME ? |", Text(Play.Screen(output, 801), "HUD_Info"));
        Assert.Equal("", Text(Play.Screen(output, 806), "HUD_Info"));
        Assert.True(Turn(Play.Screen(output, 830)) > 8);
        Assert.Equal("TURN BACK ,YOU LEFT THE OPERATION AREA", Text(Play.Screen(output, 855), "HUD_Info"));
        Assert.True(Flat(Play.Pos(Play.Screen(output, 855), "Player"), 0, -600) < 50);
        p = Play.Pos(Play.Screen(output, 1060), "Player");
        Assert.True(Flat(Play.Pos(Play.Screen(output, 1060), "Water"), p[0], p[2]) < 50);
        Assert.Contains("scene loaded: menu", output);
        Assert.True(Play.Pref(home, "stat_lastgametime") > 0);
    }

    // Job 18: a drone of type 2 behind a carrier locks it (crosshair, indicator, aim at its surface) and fires cannon,
    // rocket, big rocket, laser and smart bomb, each from its store.
    [Fact]
    public void TargetingAndWeapons()
    {
        string home = Play.SavedHome(("levelstyle", 2), ("difficulty", 0), ("drone", 2));
        float[] ship = Play.Pos(Play.Screen(Play.Run(home, "oblivion", "830")), "FlyCarrier(Clone)");
        string output = Play.Run(home, "oblivion", "860", Inv($"831:move:Player:{ship[0]},{ship[1]},{ship[2] - 400}"), "832:screen");
        string s = Play.Screen(output, 832);
        Assert.Equal(Play.Pos(s, "FlyCarrier(Clone)"), Play.Pos(s, "RocketTargetIndicator"));
        Assert.Contains("material MaterialS: texture CrossTex[1]", s);
        Assert.InRange(Play.Pos(s, "firealignposition")[2], Play.Pos(s, "FlyCarrier(Clone)")[2] - 140, Play.Pos(s, "FlyCarrier(Clone)")[2] - 120);
        Assert.True(new[] { "Rocket_Object(Clone)", "Rocket_ObjectBIG(Clone)", "SmartBombBullet(Clone)" }.All(n => Shows(s, n)));
        Assert.Matches(@"^\| \d+ - \d+ \|$", Text(s, "HUD_Info"));
        s = Play.Screen(output);
        Assert.Contains("sound Sounds_FR1", s);
        Assert.Matches(@"^3200\\n9\d\\n54\\n39\\n$", Text(s, "HUD_Stores"));
    }

    // Job 19 rule: generator tech 2 reloads, as tech 1 does, a missile and a laser charge every 200 frames, away from
    // the base and the plants.
    [Fact]
    public void GeneratorTechTwoReloadsMissilesAndLaser()
    {
        string home = Play.SavedHome(("levelstyle", 2), ("difficulty", 0), ("drone", 2), ("tech_gen", 2));
        float[] ship = Play.Pos(Play.Screen(Play.Run(home, "oblivion", "830")), "FlyCarrier(Clone)");
        var away = Enumerable.Range(861, 290).Select(f => $"{f}:move:Player:-6000,1000,-6000");
        string output = Play.Run(home, new[] { "oblivion", "1150", Inv($"831:move:Player:{ship[0]},{ship[1]},{ship[2] - 400}"), "860:screen" }.Concat(away).ToArray());
        Assert.EndsWith("\\n54\\n39\\n", Text(Play.Screen(output, 860), "HUD_Stores"));
        Assert.EndsWith("\\n56\\n41\\n", Text(Play.Screen(output), "HUD_Stores"));
    }

    // Job 19: after a crash the drone shows its damage texture below 1200 health and regains health_regen within 200
    // frames; the HUD lists stores, counts and FPS; fleet tech 1 brings one helper; launch sounds and speech play.
    [Fact]
    public void HealthRegenerationAndHud()
    {
        string home = Play.SavedHome(("health", 2000f), ("health_regen", 400f), ("tech_fle", 1));
        string m = At(CrashSite(home));
        string output = Play.Run(home, "oblivion", "930", "650:screen", $"740:move:Player:{m}", "742:screen", "850:screen");
        string s = Play.Screen(output, 650);
        Assert.Equal("2000\\n100\\n60\\n60\\n", Text(s, "HUD_Stores"));
        Assert.EndsWith("\\n\\n\\n60.0", Text(s, "HUD_Counts"));
        Assert.Contains("material PlayerDroneMaterial: texture PlayerDrone_Normale", s);
        Assert.True(Shows(s, "HelperDrone1") && !Shows(s, "HelperDrone2"));
        Assert.True(new[] { "Music01", "speeches[0]", "Sounds_EngineStart" }.All(n => s.Contains($"sound {n} x1")));
        Assert.Contains("material PlayerDroneMaterial: texture PlayerDrone_Damage", Play.Screen(output, 742));
        int hit = int.Parse(Text(Play.Screen(output, 850), "HUD_Stores").Split('\\')[0]);
        Assert.InRange(hit, 800, 1199);
        Assert.StartsWith($"{hit + 400}\\n", Text(Play.Screen(output), "HUD_Stores"));
        Assert.Contains("material PlayerDroneMaterial: texture PlayerDrone_Normale", Play.Screen(output));
    }

    // Job 20: each touch draws its stick base where it began and the knob at the finger, clamped to half a stick
    // (the two stick velocities); nothing is drawn once the touches end.
    [Fact]
    public void TouchStick()
    {
        string output = Play.Run(Play.SavedHome(), "oblivion", "6", "2:touch:0:began:900,400", "3:touch:0:moved:1000,340",
            "3:touch:1:began:300,500", "4:touch:1:moved:300,700", "4:screen", "5:touch:0:ended:1000,340", "5:touch:1:ended:300,700");
        Assert.Equal(new[] { "texture [872,212,256,256] GUITextures[0]", "texture [772,272,256,256] GUITextures[1]",
            "texture [172,500,256,256] GUITextures[0]", "texture [172,372,256,256] GUITextures[2]" }, Play.Lines(Play.Screen(output, 4), "texture"));
        Assert.Empty(Play.Lines(Play.Screen(output), "texture"));
    }

    // Job 21: the save picks the cameras; without VR the stick turns the input objects and the player with them, and
    // F2 leaves the normal camera; in VR the head's roll turns the rig; F2 switches to the normal camera, which follows
    // the player.
    [Fact]
    public void CameraRig()
    {
        string nonVr = Play.Run(Play.SavedHome(("VRMode", 0)), "oblivion", "252", "130:touch:0:began:640,360",
            "131:touch:0:moved:768,360", "140:touch:0:ended:768,360", "250:screen", "251:key:F2");
        string s = Play.Screen(nonVr, 250);
        Assert.True(Shows(s, "camnonvr") && !Shows(s, "camvr1"));
        Assert.True(Turn(s) > 2);
        Assert.False(Shows(Play.Screen(nonVr), "camnonvr"));
        string output = Play.Run(Play.SavedHome(), "oblivion", "640", "10:turn:Head:0,0,350", "199:screen", "200:key:F2", "201:screen");
        s = Play.Screen(output, 199);
        Assert.True(Shows(s, "camvr1") && Shows(s, "camvr2") && !Shows(s, "camnonvr"));
        Assert.True(Turn(s) > 1);
        Assert.True(Shows(Play.Screen(output, 201), "camnonvr") && !Shows(Play.Screen(output, 201), "camvr1"));
        s = Play.Screen(output);
        Assert.NotEqual(new float[] { 0, 250, -600 }, Play.Pos(s, "Player"));
        Assert.Equal(Play.Pos(s, "Player"), Play.Pos(s, "camnonvr"));
    }

    // Job 21: the level's reflection camera clips what lies above the water and keeps what lies below, every frame.
    [Fact]
    public void ReflectionCameraClipsAtTheWater()
    {
        Environment.SetEnvironmentVariable("UNITY_HOME", Play.NewHome());
        Type.GetType("Scenes, host").GetMethod("Register").Invoke(null, null);
        Engine.LoadScene("oblivion");
        Engine.RunFrame();
        Engine.RunFrame();
        Camera camera = Engine.Objects.First(g => g.name == "ReflectionCamera").GetComponent<Camera>();
        bool Clipped(Vector3 p)
        {
            Vector3 c = camera.worldToCameraMatrix.MultiplyPoint(p);
            Vector4 clip = camera.projectionMatrix * new Vector4(c.x, c.y, c.z, 1);
            return clip.z < -clip.w;
        }
        Assert.True(Clipped(new Vector3(0, 15, 100)));
        Assert.False(Clipped(new Vector3(0, -5, 100)));
    }
}

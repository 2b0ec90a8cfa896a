using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

public class MenuTests
{
    // Click spots (pixels from the top left) of the settled screens, as the screen prints their rects.
    const string StartGame = "300:click:400,112", Upgrade = "300:click:400,220", Tech = "300:click:400,328", Settings = "300:click:400,436";
    const string LevelRight = "click:1208,360", LevelLeft = "click:72,360", Difficulty = "click:90,148", VR = "click:90,572",
        Help = "click:270,572", DroneSelect = "click:1190,148", Go = "click:1190,572";
    const string Plus0 = "click:300,117", Plus1 = "click:300,196", Save = "click:1208,648", Back = "click:1064,648";
    const string Buy = "click:1053,586", GenTier1 = "click:121,131";

    // Saved values, given as "key=value key=value".
    static void Expect(string home, string values)
    {
        foreach (string kv in values.Split(' '))
            Assert.True(float.Parse(kv.Split('=')[1], CultureInfo.InvariantCulture) == Play.Pref(home, kv.Split('=')[0]), kv + " but saved " + Play.Pref(home, kv.Split('=')[0]));
    }

    static float Distance(float[] a, float[] b) => MathF.Sqrt(a.Zip(b, (x, y) => (x - y) * (x - y)).Sum());

    static string OneFile(string folder) => File.ReadAllText(Assert.Single(Directory.GetFiles(folder)));

    // Job 2: the bundle is fetched and saved as BundleVersion, then the menu loads; a later start uses
    // the cache while the saved version matches, and clears it (here: no connection, error) when it differs.
    [Theory]
    [InlineData(1, "scene loaded: menu")]
    [InlineData(2, "Assets Download Error")]
    public void DownloadSavesVersionAndKeepsTheCacheForIt(int saved, string then)
    {
        string home = Play.NewHome();
        using (var server = new Server())
            Assert.Contains("[frame 2] scene loaded: menu", Play.RunWith(home, server.Url, "downloader", "3"));
        Expect(home, "BundleVersion=1");
        Play.Save(home, ("BundleVersion", saved));
        Assert.Contains(then, Play.Run(home, "downloader", "3"));
    }

    // Job 2: a server without the bundle: the error shows and is logged on the server, Redownload
    // logs and starts over, Escape quits while nothing arrived.
    [Fact]
    public void FailedDownloadShowsErrorRedownloadsAndEscapeQuits()
    {
        using var server = new Server();
        string output = Play.RunWith(Play.NewHome(), server.Url + "/empty", "downloader", "60", "10:screen", "20:click:211,568", "40:key:Escape");
        Assert.Contains("Assets Download Error.", Play.Screen(output, 10));
        Assert.Contains("[frame 20] scene loaded: downloader", output);
        Assert.Contains("[frame 40] quit", output);
        string log = Path.Combine(server.Data, "empty", "android", "assetbundles", "log");
        Assert.Equal("404 Not Found", File.ReadAllText(Path.Combine(log, "Drone17_Download_Error.xml")));
        Assert.StartsWith("Redownload", File.ReadAllText(Path.Combine(log, "Drone17_Download.xml")));
    }

    // Job 3: a first start creates the save and posts the install record and the online save.
    [Fact]
    public void FirstStartCreatesTheSaveAndPostsIt()
    {
        using var server = new Server();
        string home = Play.NewHome();
        Play.RunWith(home, server.Url, "menu", "2");
        Expect(home, "upgradepoints=5 rank=0 levelstyle=1 VRMode=1 difficulty=1 droneID=0 dr1_0=0 dr3_6=0 weapons_9=0 tech_gen=0 tech_hab=0 health=3200 drone=0");
        string site = Path.Combine(server.Data, "android", "drone17_pro");
        Assert.Contains("|stand-in device|1280|720|", OneFile(Path.Combine(site, "installs")));
        Assert.Matches(@"^\d+(,\d+){5}$", OneFile(Path.Combine(server.Data, "android", "drone17_users")));
    }

    // Job 4: with no server the check fails and the main screen shows no message.
    [Fact]
    public void NoServerMeansNoConnectionAndNoMessage()
    {
        string output = Play.Run(Play.SavedHome(), "menu", "300");
        Assert.Contains(" NO InternetConnection ", output);
        Assert.Equal("label [38,612,1280,144] ", Assert.Single(Play.Lines(Play.Screen(output), "label [38,612,")));
    }

    // Job 5: the main screen has its five buttons; Escape and the Quit button quit.
    [Theory]
    [InlineData("310:key:Escape")]
    [InlineData("310:click:400,544")]
    public void MainScreenHasFiveButtonsAndQuits(string quit)
    {
        string output = Play.Run(Play.SavedHome(), "menu", "400", "300:screen", quit);
        Assert.Equal(new[] { "Start Game", "Drone Upgrade", "Technology", "Settings", "Quit" },
            Play.Lines(Play.Screen(output, 300), "button [237,").Select(l => l.Substring(l.IndexOf("] ") + 2)));
        Assert.Contains("[frame 310] quit", output);
    }

    // Job 6: level style, difficulty, VR, help link and drone choice (a locked one stays locked), then
    // start: saved, game statistics posted, player parameters written, oblivion loaded.
    [Fact]
    public void StartGameScreenSetsUpAndStartsTheMission()
    {
        using var server = new Server();
        string home = Play.SavedHome(("rank", 10f));
        float started = Play.Pref(home, "stat_totalgamestart");
        string output = Play.RunWith(home, server.Url, "menu", "610", StartGame, "560:" + LevelRight, "563:" + LevelRight, "566:" + LevelLeft,
            "570:" + Difficulty, "575:" + VR, "580:" + Help, "590:" + DroneSelect, "595:click:970,381", "600:screen", "605:click:309,381", "610:" + Go);
        Assert.Contains("open URL: http://games-host.example/wordpress/?page_id=258", output);
        Assert.Contains("Select your drone for the battle", Play.Screen(output, 600));
        Assert.Contains("texture [805,216,331,331] StartGame_GuiObjects[18]", Play.Screen(output, 600));
        Assert.Contains("[frame 610] scene loaded: oblivion", output);
        Expect(home, "levelstyle=2 difficulty=2 VRMode=0 droneID=0 drone=0 health=3200");
        Assert.Equal(started + 1, Play.Pref(home, "stat_totalgamestart"));
        Assert.EndsWith("|0|2|2|10.0|0.0", OneFile(Path.Combine(server.Data, "android", "drone17_pro", "stat")));
    }

    // Job 7: plus to the cap of 20, the weapon window (+1 level a point), next and back drone with
    // their values, save keeps; then plus and back discards.
    [Fact]
    public void DroneUpgradeSpendsPointsSavesAndDiscards()
    {
        string home = Play.SavedHome(("upgradepoints", 30f));
        var events = Enumerable.Range(560, 21).Select(f => f + ":" + Plus0).Concat(new[] { Upgrade, "590:click:1226,54",
            "600:click:324,497", "605:screen", "610:click:1035,475", "620:click:1071,353", "880:screen", "890:click:755,353", "1150:" + Save });
        string output = Play.Run(home, new[] { "menu", "1151" }.Concat(events).ToArray());
        Assert.Contains("label [143,58,396,40] 4680 hp", Play.Screen(output, 605));
        Assert.Contains("Average Damage:\\n\t55 sp", Play.Screen(output, 605));
        Assert.Contains("label [143,58,396,40] 4500 hp", Play.Screen(output, 880));
        Expect(home, "dr1_0=20 weapons_0=1 upgradepoints=9 droneID=0");

        output = Play.Run(home, "menu", "840", Upgrade, "560:" + Plus1, "570:" + Back, "830:click:400,220");
        Assert.Contains("] 0 hp regen", Play.Screen(output));
        Assert.Contains("] 9.0", Play.Screen(output));
    }

    // Job 8: a selection shows its description; buying costs 10 points and is saved.
    [Fact]
    public void TechnologySelectionDescribesAndBuys()
    {
        string home = Play.SavedHome(("upgradepoints", 25f));
        string output = Play.Run(home, "menu", "570", Tech, "560:" + GenTier1, "561:screen", "570:" + Buy);
        Assert.Contains("Ammunition generator modul.", Play.Screen(output, 561));
        Expect(home, "tech_gen=1 upgradepoints=15");
    }

    // Job 9: view distance steps of 1000 from 6000 to 12000, quality High, Mid, Low; back.
    [Fact]
    public void SettingsCycleViewDistanceAndQuality()
    {
        string home = Play.SavedHome();
        string output = Play.Run(home, "menu", "600", Settings, "560:click:400,112", "562:click:400,112", "564:click:400,112",
            "566:click:400,112", "570:click:400,220", "572:click:400,220", "580:screen", "590:click:400,436");
        Assert.Contains("View Distance:7000m", Play.Screen(output, 580));
        Assert.Contains("Graphics Quality: Low", Play.Screen(output, 580));
        Assert.Contains("] Start Game", Play.Screen(output));
        Expect(home, "CloningDistanceTreshold=7000 GraphicQualitySetting=2");
    }

    // Job 9: cloud sync saves a game where the cloud has none; a fresh save restores a richer cloud copy and leaves it as
    // it was; a richer local game, or one whose points are spent on upgrades, is saved over it.
    [Fact]
    public void CloudSyncSavesAndRestores()
    {
        using var server = new Server();
        string[] sync = { "menu", "570", Settings, "560:click:400,328" };
        string rich = Play.SavedHome(("rank", 50f), ("upgradepoints", 40f)), fresh = Play.SavedHome();
        Play.RunWith(rich, server.Url, sync);
        string cloud = Assert.Single(Directory.GetFiles(Path.Combine(server.Data, "android", "drone17_users")));
        Assert.StartsWith("40,50,", File.ReadAllText(cloud));
        File.WriteAllText(cloud, "120,40,10,7,3,55");
        Assert.Contains("recovered from the game cloud", Play.Screen(Play.RunWith(fresh, server.Url, sync)));
        Expect(fresh, "rank=40 upgradepoints=120 stat_totalkill=10");
        Assert.Equal("120,40,10,7,3,55", File.ReadAllText(cloud));
        Assert.Contains("saved to the game cloud", Play.Screen(Play.RunWith(rich, server.Url, sync)));
        Assert.StartsWith("40,50,", File.ReadAllText(cloud));
        string spent = Play.SavedHome(("rank", 30f), ("tech_gen", 4));
        File.WriteAllText(cloud, "20,40,10,7,3,55");
        Assert.Contains("saved to the game cloud", Play.Screen(Play.RunWith(spent, server.Url, sync)));
        Assert.Equal(4, Play.Pref(spent, "tech_gen"));
    }

    // Job 10: later starts unlock drone 1 above rank 30 and drone 2 above rank 65.
    [Theory]
    [InlineData(30f, 0, 0)]
    [InlineData(65f, 1, 0)]
    [InlineData(66f, 1, 1)]
    public void DronesUnlockByRank(float rank, int drone1, int drone2)
    {
        string home = Play.SavedHome(("rank", rank));
        Play.Run(home, "menu", "1");
        Expect(home, $"drone1Unloced={drone1} drone2Unloced={drone2}");
    }

    // Job 11: F4 asks for a screenshot, F11 debug mode (two more settings rows, F6 points, F5 wipes),
    // F12 rank 135 and points.
    [Fact]
    public void DebugKeys()
    {
        string home = Play.SavedHome();
        string output = Play.Run(home, "menu", "571", "5:key:F4", "10:key:F11", Settings, "560:screen", "570:key:F6");
        Assert.Contains("screenshot requested: ", output);
        Assert.Equal(6, Play.Lines(Play.Screen(output, 560), "button [237,").Length);
        Expect(home, "upgradepoints=200");

        Play.Save(home, ("upgradepoints", 0f));
        output = Play.Run(home, "menu", "42", "10:key:F12", "20:screen", "30:key:F11", "40:key:F5");
        Assert.Contains("] 135.0", Play.Screen(output, 20));
        Assert.Contains("] 200.0", Play.Screen(output, 20));
        Assert.Contains("[frame 40] scene loaded: menu", output);
        Expect(home, "rank=0 upgradepoints=5");
    }

    // Job 12: the menu drones drift; on the upgrade screen the selected one glides to the highlight spot.
    [Fact]
    public void MenuDronesDriftAndSelectedGlidesToHighlight()
    {
        string output = Play.Run(Play.SavedHome(), "menu", "600", "50:screen", "290:screen", Upgrade);
        string early = Play.Screen(output, 50), late = Play.Screen(output, 290), upgrade = Play.Screen(output);
        for (int i = 0; i < 3; i++) Assert.True(Distance(Play.Pos(early, "MenuDrone" + i), Play.Pos(late, "MenuDrone" + i)) > 0.1f);
        Assert.True(Distance(Play.Pos(late, "MenuDrone0"), Play.Pos(late, "HighlightPos")) > 1);
        Assert.True(Distance(Play.Pos(upgrade, "MenuDrone0"), Play.Pos(upgrade, "HighlightPos")) < 0.05f);
        Assert.True(Distance(Play.Pos(upgrade, "MenuDrone1"), Play.Pos(upgrade, "HighlightPos")) > 1);
    }

    // Rule: technology tiers are bought in order for 10 points; out of order or owned does nothing.
    [Theory]
    [InlineData("tech_gen", 0, "click:317,131", 0)]
    [InlineData("tech_gen", 1, "click:317,131", 2)]
    [InlineData("tech_gen", 1, GenTier1, 1)]
    [InlineData("tech_tat", 2, "click:513,239", 3)]
    [InlineData("tech_pow", 0, "click:513,346", 0)]
    [InlineData("tech_fle", 3, "click:709,454", 4)]
    [InlineData("tech_hab", 1, "click:317,562", 2)]
    public void TechnologyIsBoughtInOrder(string tech, int owned, string tier, int then)
    {
        string home = Play.SavedHome(("upgradepoints", 25f), (tech, owned));
        Play.Run(home, "menu", "570", Tech, "560:" + tier, "570:" + Buy);
        Expect(home, $"{tech}={then} upgradepoints={(then > owned ? 15 : 25)}");
    }

    // Rule: on the start-game screen the level style stops at 1 and 10, and difficulty 3 cycles to 0.
    [Theory]
    [InlineData("levelstyle", 1, LevelLeft, 1)]
    [InlineData("levelstyle", 10, LevelRight, 10)]
    [InlineData("difficulty", 3, Difficulty, 0)]
    public void StartGameBoundsAndCycle(string key, int saved, string click, int then)
    {
        string home = Play.SavedHome((key, saved));
        Play.Run(home, "menu", "561", StartGame, "560:" + click);
        Expect(home, $"{key}={then}");
    }

    // Rule: the player parameters by drone (each parameter i and weapon i at level i+1), chosen on the
    // start-game screen and saved at start.
    [Theory]
    [InlineData(0, 0f, "309", "health=3274 health_regen=10 radar_range=1700 drone_speed=900 gun_storage=140 rocket_storage=90 electric_storage=95")]
    [InlineData(1, 40f, "640", "health=4590 health_regen=16 radar_range=2350 drone_speed=1140 gun_storage=240 rocket_storage=116 electric_storage=120")]
    [InlineData(2, 70f, "970", "health=6600 health_regen=30 radar_range=3100 drone_speed=1340 gun_storage=325 rocket_storage=200 electric_storage=255")]
    public void ParametersByDrone(int drone, float rank, string x, string values)
    {
        string home = Play.SavedHome(("rank", rank));
        Play.Save(home, Enumerable.Range(0, 7).Select(i => ($"dr{drone + 1}_{i}", (object)(i + 1)))
            .Concat(Enumerable.Range(0, 9).Select(i => ($"weapons_{i}", (object)(i + 1)))).ToArray());
        Play.Run(home, "menu", "560", StartGame, "550:" + DroneSelect, $"555:click:{x},381", "560:" + Go);
        Expect(home, $"drone={drone} {values} Gun_Damage0=55 Gun_Damage1=76 Gun_Damage2=100 Rocket_Damage0=200 " +
            "Rocket_Damage1=400 Rocket_Damage2=3200 Laser_Damage0=195 Laser_Damage1=430 Demolisher_Damage=6000");
    }

    // Error paths with the first-start save and no server: cloud sync without connection, too few
    // points for a technology, a level above the rank; nothing spent, no mission started.
    [Theory]
    [InlineData("No internet connection.", Settings, "560:click:400,328")]
    [InlineData("You have not enough upgrade point", Tech, "560:" + GenTier1, "565:" + Buy)]
    [InlineData("Insufficient rank level.", StartGame, "560:" + LevelRight, "565:" + Go)]
    public void ErrorPathsShowTheirMessage(string message, params string[] events)
    {
        string home = Play.SavedHome();
        string output = Play.Run(home, new[] { "menu", "570" }.Concat(events).ToArray());
        Assert.Contains(message, Play.Screen(output));
        Assert.DoesNotContain("scene loaded: oblivion", output);
        Expect(home, "upgradepoints=5");
    }
}

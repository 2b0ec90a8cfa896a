using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Jobs 22 to 32 through the oblivion scene: the save sets difficulty and tech levels, moves bring the
// player, enemies and buildings together. The player is held at its respawn point (0,250,-600),
// facing +z, until the launch countdown ends (frame ~620); the base station stands at (0,60,0).
public class CombatTests
{
    // Runs oblivion as Play.Run does, with a seed of choice (other than 7 only for the drop kinds).
    static string Run(int seed, string home, int frames, params IEnumerable<string>[] events) =>
        Play.RunSeeded(seed, home, null, events.SelectMany(e => e).Prepend(frames.ToString()).Prepend("oblivion").ToArray());

    static string Run(string home, int frames, params IEnumerable<string>[] events) => Run(7, home, frames, events);

    // The event on every step-th frame from `from` to `to`.
    static IEnumerable<string> Each(int from, int to, string ev, int step = 1) =>
        Enumerable.Range(0, (to - from) / step + 1).Select(i => $"{from + i * step}:{ev}");

    // A jet held 250 before the player, in its forward ray: the player's target.
    static IEnumerable<string> JetBeforePlayer(int from, int frames = 90) => Each(from, from + frames, "move:Jet1(Clone):0,250,-350");

    static string[] Hud(string screen, string mesh) => Play.Lines(screen, $"textmesh {mesh}: ")[0][($"textmesh {mesh}: ".Length)..].Split("\\n");

    static int Health(string screen) => int.Parse(Hud(screen, "HUD_Stores")[0]);

    // Job 22: a jet beside the player fires a missile at it; before it, the base laser downs it: explosion, two drops, rank and points.
    [Fact]
    public void JetFiresAtThePlayerAndDiesWithTwoDrops()
    {
        string home = Play.SavedHome(("tech_tat", 1));
        string output = Run(home, 720, Each(540, 599, "move:Jet1(Clone):300,250,-600"), JetBeforePlayer(600), Each(550, 720, "screen", 5));
        Assert.Contains("INCOMING MISSILE CAUSED DAMAGE", output);
        string screen = Play.Screen(output);
        Assert.Equal(2, Play.Count(screen, "Drop(Clone)"));
        Assert.NotEqual(0, Play.Count(screen, "Explosion(Clone)"));
        Assert.Equal(0.05, Play.Pref(home, "rank"), 3);
        Assert.Equal(5.18, Play.Pref(home, "upgradepoints"), 3);
    }

    // Job 18: drone type 1 loses the laser ray (type 2 only), yet its laser fires at the jet before it and uses a charge.
    [Fact]
    public void DroneTypeOneFiresItsLaser()
    {
        string s = Play.Screen(Run(Play.SavedHome(("drone", 1)), 240, JetBeforePlayer(130)));
        Assert.Contains("sound Sounds_PlasmaLaser", s);
        Assert.Equal("59", Hud(s, "HUD_Stores")[3]);
    }

    // Job 16: back twice after the base laser downs a jet leaves for the menu with the session's kill and game time saved;
    // the start-game screen shows the kill.
    [Fact]
    public void BackTwiceSavesTheSessionStatistics()
    {
        string home = Play.SavedHome(("tech_tat", 1));
        string output = Run(home, 537, JetBeforePlayer(130), new[] { "230:key:Escape", "232:key:Escape", "535:click:400,112" });
        Assert.Contains("[frame 233] scene loaded: menu", output);
        Assert.Contains("Kills: 1", Play.Screen(output));
        Assert.Equal(1, Play.Pref(home, "stat_totalkill"));
        Assert.True(Play.Pref(home, "stat_totalgametime") > 0);
    }

    // Job 23: at difficulty 4 a bomber fires at a plant (repair shown in range), bombers fight unhit, radar marks all, one dies with a drop.
    [Fact]
    public void BomberFiresAtPlantAndPlayerAndDiesWithADrop()
    {
        string home = Play.SavedHome(("difficulty", 3), ("tech_tat", 1));
        string output = Run(home, 640, Each(470, 640, "move:PowerPlant1(Clone):500,250,-600"),
            Each(470, 520, "move:Bomber1(Clone):0,250,-350"), Each(470, 640, "screen", 4));
        Assert.Contains("| POWER PLAN REPARIR [", output);
        Assert.Contains("INCOMING MISSILE CAUSED DAMAGE", output);
        string screen = Play.Screen(output);
        Assert.Equal(Play.Kind(screen, "Bomber"), Play.Count(screen, "Indicator_red"));
        Assert.Equal(1, Play.Count(screen, "Drop(Clone)"));
        Assert.Equal(0.055, Play.Pref(home, "rank"), 3);
        Assert.Equal(5.24, Play.Pref(home, "upgradepoints"), 3);
    }

    // Job 24: a harvester beside the player fires volleys and a missile with its beam on; a drone base dies: three drops, rank, points.
    [Fact]
    public void HeavyShipsFireAndOneDiesWithThreeDrops()
    {
        string home = Play.SavedHome(("levelstyle", 4), ("tech_tat", 3));
        string output = Run(home, 580, Each(130, 420, "move:FlyHarvester(Clone):500,250,-600"),
            Each(430, 560, "move:FlyDroneBase(Clone):0,250,-150"), Each(130, 580, "screen", 10));
        Assert.Contains("object EnemyLaserBeamroot(Clone)", output);
        Assert.Contains("INCOMING MISSILE CAUSED DAMAGE", output);
        string screen = Play.Screen(output);
        Assert.Contains("sound fireAudio x2", screen);
        Assert.Contains("sound speeches[8] x1", screen);
        Assert.Equal(2, Play.Count(screen, "FlyDroneBase(Clone)"));
        Assert.Equal(3, Play.Count(screen, "Drop(Clone)"));
        Assert.Equal(0.8, Play.Pref(home, "rank"), 3);
        Assert.Equal(6.6, Play.Pref(home, "upgradepoints"), 3);
    }

    // Job 24: at difficulty 4 each carrier launches a jet after 2000 frames (jets under their cap), no bomber (bombers at theirs).
    [Fact]
    public void CarriersLaunchOnlyUnderTheCaps()
    {
        string output = Run(Play.SavedHome(("difficulty", 3), ("tech_tat", 1)), 2005, JetBeforePlayer(130), new[] { "1995:screen" });
        string before = Play.Screen(output, 1995), after = Play.Screen(output);
        Assert.Equal(4, Play.Count(before, "FlyCarrier(Clone)"));
        Assert.Equal(Play.Count(before, "Jet1(Clone)") + 4, Play.Count(after, "Jet1(Clone)"));
        Assert.Equal(Play.Count(before, "Bomber1(Clone)"), Play.Count(after, "Bomber1(Clone)"));
    }

    // Job 25: drone type 2's smart bomb, cannon and rockets hit a carrier (damage lines), whose bullets cost the player health.
    [Fact]
    public void ProjectilesHitTheShipAndThePlayer()
    {
        string home = Play.SavedHome(("drone", 2));
        string output = Run(home, 700, Each(600, 700, "move:Player:0,250,-600"), Each(470, 619, "move:FlyCarrier(Clone):400,250,-600"),
            Each(620, 700, "move:FlyCarrier(Clone):0,250,-200"), Each(620, 700, "screen"));
        Assert.Contains("HUD_Info: | SMARTBOMB DAMAGE ", output);
        Assert.Matches(@"HUD_Info: \| \d+ - \d+ \|", output);
        Assert.Contains(Enumerable.Range(0, 17).Select(i => Health(Play.Screen(output, 620 + 5 * i))), h => h < 3200);
    }

    // Job 26: a downed jet's drops show their indicator within 1600, one moved 3000 away hides it, the other is collected.
    [Fact]
    public void DropsShowTheirIndicatorWhenNearAndAreCollected()
    {
        string output = Run(Play.SavedHome(("tech_tat", 1)), 320, JetBeforePlayer(130, 85),
            new[] { "220:screen", "225:move:Drop(Clone):3000,250,-600", "300:screen" });
        Assert.Equal(2, Play.Count(Play.Screen(output, 220), "DropIndicator"));
        Assert.Equal(2, Play.Count(Play.Screen(output, 300), "Drop(Clone)"));
        Assert.Equal(1, Play.Count(Play.Screen(output, 300), "DropIndicator"));
        Assert.Contains("sound CollectAudio x1", Play.Screen(output));
    }

    // Job 26: the eleven drop kinds by seed; the missile kind writes the info line, which the countdown overwrites, so it drops later.
    [Theory]
    [InlineData(2, 130, "HEALTH LEVEL RECOVERED")]
    [InlineData(5, 130, "CANNON BULLET ADDED")]
    [InlineData(23, 560, "MISSILE ADDED")]
    [InlineData(13, 130, "LASER CHARGE ADDED")]
    [InlineData(3, 130, "DISTANCE RADAR ACTIVATED FOR")]
    [InlineData(6, 130, "UPGRADE POINTS ADDED")]
    [InlineData(12, 130, "2X DAMAGE BOOSTER ACTIVE")]
    [InlineData(1, 130, "4X DAMAGE BOOSTER ACTIVE")]
    [InlineData(4, 130, "|IMPERIUS CANNON ACTIVE |")]
    [InlineData(7, 130, "POWER PLANTS ARE REPAIRED")]
    [InlineData(27, 130, "CANNON OVERCHARGE ACTIVE")]
    public void DropKinds(int seed, int from, string message)
    {
        string output = Run(seed, Play.SavedHome(("tech_tat", 1)), from + 240, JetBeforePlayer(from), Each(from + 70, from + 240, "screen", 5));
        Assert.Contains(message, output);
    }

    // Job 27: tech 1 arms the base station (ready indicator), its ray turns to the target, and it resupplies and charges the radar.
    [Fact]
    public void BaseStationArmsAimsAndResupplies()
    {
        string output = Run(Play.SavedHome(("tech_tat", 1)), 700, JetBeforePlayer(130), new[] { "200:screen" }, Each(640, 700, "screen", 10));
        Assert.Equal(1, Play.Count(Play.Screen(output, 200), "ReadyIndicator"));
        float[] ray = Play.Pos(Play.Screen(output, 200), "LaserRay");
        Assert.InRange(ray[0], -20, 20);
        Assert.InRange(ray[1], 290, 305);
        Assert.InRange(ray[2], -445, -430);
        Assert.Matches(@"HUD_Info: \| RESUPPLY AND REPAIRING \|.*\[RADAR CHARGE \d+", output);
    }

    // Job 27: the station's ring spins speed (10) degrees a second about its up axis: 30 degrees in 180 frames.
    [Fact]
    public void BaseStationSpins()
    {
        string output = Run(Play.SavedHome(), 240, new[] { "60:screen", "240:screen" });
        float Angle(int frame) { float[] arm = Play.Pos(Play.Screen(output, frame), "BigTatRingArm"); return MathF.Atan2(-arm[2], arm[0]) * 180 / MathF.PI; }
        Assert.Equal(30, Angle(240) - Angle(60), 1);
    }

    // Job 27: the base station laser's damage by tech: never armed at 0, then 20000, 45000, 85000.
    [Theory]
    [InlineData(0, null)]
    [InlineData(1, "-20000")]
    [InlineData(2, "-45000")]
    [InlineData(3, "-85000")]
    public void BaseStationLaserDamageByTech(int tech, string damage)
    {
        string output = Run(Play.SavedHome(("tech_tat", tech)), 240, JetBeforePlayer(130), Each(140, 240, "screen", 10));
        if (damage == null) Assert.DoesNotContain("object ReadyIndicator", output);
        Assert.Equal(damage != null, output.Contains($"| PXS-3 GIANT LASER BEAM ACTIVATED |\\n| {damage} / "));
    }

    // Job 25 rule: carrier missiles at the player that hit a plant in their way explode and leave it whole.
    [Fact]
    public void CarrierMissilesSpareAPlantInTheirWay()
    {
        string output = Run(Play.SavedHome(("difficulty", 3)), 1220, Each(2, 1180, "move:FlyCarrier(Clone):1200,250,-600"),
            Each(2, 1180, "move:PowerPlant1(Clone):900,250,-600"), Each(600, 1220, "move:Player:0,250,-600"), Each(620, 1220, "screen", 10));
        Assert.Contains("object Explosion(Clone)", output);
        Assert.DoesNotContain("object LightBeamRed", output);
        Assert.DoesNotContain("POWERPLANT DAMAGE", output);
        Assert.Equal("3", Hud(Play.Screen(output), "HUD_Counts")[3]);
    }

    // Jobs 28 and 16: bomber missiles at difficulty 4 turn a plant's beam red, then critical, then destroyed: message and
    // count; with the last plant lost the game is over, with its message and indicator.
    [Fact]
    public void BombersDestroyEveryPlantAndTheGameIsOver()
    {
        string output = Run(Play.SavedHome(("difficulty", 3)), 5140, Each(2, 5140, "move:PowerPlant1(Clone):3000,250,3000"),
            Each(2, 5140, "move:Bomber1(Clone):3000,250,2700"), Each(2, 5140, "move:PowerPlant2(Clone):-3000,250,3000"),
            Each(2, 5140, "move:Bomber2(Clone):-3000,250,2700"), Each(500, 5000, "screen", 250));
        Assert.Equal("3", Hud(Play.Screen(output, 500), "HUD_Counts")[3]);
        Assert.Contains("object LightBeamRed", output);
        Assert.Contains("HUD_Info: | POWERPLANT DAMAGE IS CRITICAL |", output);
        Assert.Contains("HUD_Info: | A POWERPLANT IS DESTROYED |", output);
        string screen = Play.Screen(output);
        Assert.Equal("0", Hud(screen, "HUD_Counts")[3]);
        Assert.Equal(new[] { "", "You lost all power plants in the sector." }, Hud(screen, "HUD_Objective"));
        Assert.Contains("object GameOverIndicator", screen);
    }

    // Job 28: plant range 800 + 240 a tech level, health 22000 or 42000 at tech 3: only a player in range sees the hit plant's repair.
    [Theory]
    [InlineData(0, 750, "/22000]")]
    [InlineData(0, 850, null)]
    [InlineData(3, 1500, "/42000]")]
    [InlineData(3, 1560, null)]
    public void PowerPlantRangeAndHealthByTech(int tech, int distance, string health)
    {
        string output = Run(Play.SavedHome(("difficulty", 3), ("tech_pow", tech)), 640,
            Each(470, 640, $"move:PowerPlant1(Clone):{distance},250,-600"), Each(470, 520, $"move:Bomber1(Clone):{distance},250,-250"),
            Each(470, 640, "screen", 4));
        Assert.Equal(health != null, Regex.IsMatch(output, @"\| POWER PLAN REPARIR \[\d+" + Regex.Escape(health ?? "")));
    }

    // Job 29: habitat tech 2 heals a player hit far from the base and adds two drones (7 of 5 at difficulty 2).
    [Fact]
    public void HabitatHealsAndAddsTwoDrones()
    {
        string output = Run(Play.SavedHome(("tech_hab", 2)), 760, Each(630, 760, "move:Player:3000,250,-600"),
            Each(630, 760, "move:Habitat:3000,250,-300"), Each(640, 700, "move:Jet1(Clone):2700,250,-600"), new[] { "750:key:Escape" }, Each(630, 760, "screen", 5));
        Assert.Contains("INCOMING MISSILE CAUSED DAMAGE", output);
        string screen = Play.Screen(output);
        Assert.Equal(3200, Health(screen));
        Assert.Contains("Avaiable Drones: 7 / 5", Play.Lines(screen, "textmesh HUD_Info: ")[0]);
    }

    // Job 30: helper drones follow the player and fire at its target, at fleet tech 2 with its rounds, at 3 with their own (empty).
    [Theory]
    [InlineData(2, 85)]
    [InlineData(3, 95)]
    public void HelperDronesFollowAndFire(int tech, int cannon)
    {
        string screen = Play.Screen(Run(Play.SavedHome(("tech_fle", tech)), 300,
            new[] { "1:move:RespawnPoint:3000,250,-600", "130:move:RespawnPoint:3000,250,-400" },
            Each(130, 300, "move:Jet1(Clone):3000,250,-150")));
        Assert.InRange(Play.Pos(screen, "HelperDrone1")[2], -440, -415);
        Assert.InRange(Play.Pos(screen, "HelperDrone2")[2], -440, -415);
        Assert.Equal(cannon.ToString(), Hud(screen, "HUD_Stores")[1]);
    }

    // Job 31: ambient drones pitch up before the base station, hide beyond 1900 from the ship, and one lifted after a collision shows.
    [Fact]
    public void AmbientDronesHideAvoidAndLift()
    {
        string output = Run(Play.SavedHome(), 210, new[] { "2:move:RespawnPoint:0,2400,0", "200:screen", "200:move:AmbientDrone:0,60,0" },
            Each(40, 80, "move:AmbientDrone:0,60,-400"), Each(40, 80, "turn:AmbientDrone:0,0,0"));
        Assert.Contains("Drone Error Handling", output);
        Assert.Equal(0, Play.Count(Play.Screen(output, 200), "DroneBody"));
        Assert.InRange(Play.Pos(Play.Screen(output), "DroneBody")[1], 600, 650);
    }

    // Job 32: laser kept for drone type 2 only, particle field follows, tilt rolls the ball, indicators hidden, save_1.xml, rotations.
    [Theory]
    [InlineData(0, 0)]
    [InlineData(2, 1)]
    public void SceneHelpers(int drone, int laser)
    {
        string home = Play.SavedHome(("drone", drone));
        string output = Run(home, 130, new[] { "2:move:Player:300,400,-600", "2:tilt:0,-1,0", "100:screen" });
        string loading = Play.Screen(output, 100), screen = Play.Screen(output);
        Assert.Equal(laser, Play.Count(loading, "LaserRay"));
        Assert.Equal(new[] { 300f, 400f, -600f }, Play.Pos(loading, "GFX_ParticleField").Select(v => MathF.Round(v)));
        Assert.InRange(Play.Pos(screen, "Ball")[0], -395, -380);
        Assert.Equal(-400, Play.Pos(screen, "Ball")[2]);
        Assert.DoesNotContain("object GameStateIndicator", screen);
        string[] clones = File.ReadAllLines(Path.Combine(home, "save_1.xml"));
        Assert.All(clones, l => Assert.Equal(7, l.Split(',').Length));
        Assert.Contains(clones, l => l.StartsWith("Jet1,"));
        Assert.True(clones.Where(l => l.StartsWith("Mountain")).Select(l => l.Split(',')[5]).Distinct().Count() > 50);
    }
}

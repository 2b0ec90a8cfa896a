// The four scenes, built in code from the game's real classes as the scene files would hold them
// (shared/SCENES.md). Templates ("prefabs") are inactive objects that the scripts copy; art,
// materials and sounds are blank placeholders named after the field that holds them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Scenes
{
    // Numbers the scenes leave open, each chosen once here.
    static readonly Vector3 BasePosition = new Vector3(0, 60, 0);
    /// <summary>
    /// The player, the respawn point, the camera rig objects and the particle field all start at
    /// this one spot.
    /// </summary>
    static readonly Vector3 RespawnPosition = new Vector3(0, 250, -600);
    static readonly Vector3 HabitatPosition = new Vector3(600, 40, -300);
    static readonly Vector3 BallPosition = new Vector3(-400, 20, -400);
    /// <summary>
    /// The reflection camera sits ReflectionDepth below the water as its child. With the water at
    /// (0,5,0) and unrotated, that puts the camera at world y -45.
    /// </summary>
    const float WaterHeight = 5, ReflectionDepth = 50, BundleFileSizeMb = 24.6f;
    /// <summary>
    /// The radii become Collider.size through Hit, and the drags become Rigidbody.drag through
    /// Body.
    /// </summary>
    const float PlayerRadius = 10, PlayerDrag = 0.4f, BaseRadius = 150, PlantRadius = 120, BallDrag = 0.5f;
    const float JetRadius = 20, JetDrag = 1, BomberRadius = 35, BomberDrag = 0.5f;
    const float ShipRadius = 120, ShipMass = 5, ShipDrag = 1, DroneRadius = 8, DroneDrag = 1;
    const float LevelComponentRadius = 100, StructureRadius = 60, DropRadius = 15;
    const float BulletRadius = 2, RocketRadius = 3, BigRocketRadius = 5, BombRadius = 4, BallRadius = 5;
    /// <summary>
    /// TurnDrag is the angular drag every Body gets by default. InputTurnDrag is used only for the
    /// two camera input bodies, which have no collider.
    /// </summary>
    const float TurnDrag = 2, InputTurnDrag = 10;
    const int JetHealth = 300, BomberHealth = 500, ShipHealth = 4000, BaseSpin = 10, BallSpeed = 300;
    const float PlayerRocketSpeed = 15, BigRocketSpeed = 10, EnemyRocketSpeed = 8, BombSpeed = 9;

    /// <summary>
    /// Each name maps to a lambda that runs Build around its scene method. Each time the engine
    /// invokes it, the whole scene is created again from nothing.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("splash", () => Build(Splash));
        Engine.RegisterScene("downloader", () => Build(Downloader));
        Engine.RegisterScene("menu", () => Build(Menu));
        Engine.RegisterScene("oblivion", () => Build(Oblivion));
    }

    // Components added through Add, given their placeholders once the scene is wired.
    static readonly List<Component> added = new List<Component>();

    /// <summary>
    /// Clearing first drops entries left over if an earlier build threw. Placeholders run only
    /// after the whole scene method, so the arrays the scene assigns, such as new Texture[5],
    /// already exist and get their slots filled. Fields the scene set are kept, because only nulls
    /// are replaced. Running the placeholders at Add time would let later assignments bring the
    /// nulls back.
    /// </summary>
    static void Build(Action scene)
    {
        added.Clear();
        scene();
        foreach (Component c in added) Placeholders(c);
        added.Clear();
    }

    /// <summary>
    /// Matching is by exact type through Contains. A field declared as a subclass or as
    /// UnityEngine.Object is not filled.
    /// </summary>
    static readonly Type[] ArtTypes = { typeof(Texture), typeof(Material), typeof(AudioClip), typeof(GUISkin) };

    // Fills each null public Texture, Material, AudioClip or GUISkin field with a blank named after
    // the field, and each null element of such an array with one named field[i]. A null public
    // string becomes "", as the engine's scene serializer leaves it.
    static void Placeholders(Component c)
    {
        // Only public instance fields are visited; properties and non-public fields stay as they
        // are. For example, m.background = new Texture[5] ends with elements named "background[0]"
        // to "background[4]", while an array field that is itself null stays null.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.FieldType == typeof(string) && f.GetValue(c) == null)
                f.SetValue(c, "");
            else if (ArtTypes.Contains(f.FieldType) && f.GetValue(c) == null)
                f.SetValue(c, Blank(f.FieldType, f.Name));
            else if (f.FieldType.IsArray && ArtTypes.Contains(f.FieldType.GetElementType()) && f.GetValue(c) is Array a)
                for (int i = 0; i < a.Length; i++)
                    if (a.GetValue(i) == null) a.SetValue(Blank(f.FieldType.GetElementType(), $"{f.Name}[{i}]"), i);
        }
    }

    /// <summary>
    /// Only the four ArtTypes reach this method, so the last branch is the GUISkin case.
    /// </summary>
    static UnityEngine.Object Blank(Type type, string name) =>
        type == typeof(Texture) ? new Texture(name)
        : type == typeof(Material) ? new Material(name)
        : type == typeof(AudioClip) ? new AudioClip(name)
        : new GUISkin { name = name };

    /// <summary>
    /// The parent is set before localPosition, so position is taken relative to the parent. Without
    /// a parent it is relative to the world origin.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, Vector3 position = default, string tag = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = position;
        if (tag != null) g.tag = tag;
        return g;
    }

    static GameObject Inactive(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// A template is a root object at the origin, made inactive. All its children are then inactive
    /// in the hierarchy too, which hides them from PrintScreen.
    /// </summary>
    static GameObject Template(string name, string tag = null) => Inactive(Obj(name, null, default, tag));

    /// <summary>
    /// Only components added through here get placeholders. The GUITexture, Rigidbody, Collider,
    /// Renderer, Camera, AudioSource and TextMesh components added directly are not scanned.
    /// </summary>
    static T Add<T>(GameObject g) where T : Component, new()
    {
        T c = g.AddComponent<T>();
        added.Add(c);
        return c;
    }

    /// <summary>
    /// The defaults are mass 1, no linear drag and angular drag TurnDrag, which is 2.
    /// </summary>
    static Rigidbody Rigid(GameObject g, float mass = 1, float drag = 0, float angularDrag = TurnDrag)
    {
        var r = g.AddComponent<Rigidbody>();
        r.mass = mass;
        r.drag = drag;
        r.angularDrag = angularDrag;
        return r;
    }

    /// <summary>
    /// The single radius is stored as the collider's size.
    /// </summary>
    static Collider Hit(GameObject g, float radius)
    {
        var c = g.AddComponent<Collider>();
        c.size = radius;
        return c;
    }

    // A moving thing: rigidbody and collider.
    static GameObject Body(GameObject g, float radius, float drag = 0, float mass = 1)
    {
        // Mass comes last here, unlike in Rigid, so callers that pass only a radius and a drag get
        // mass 1.
        Rigid(g, mass, drag);
        Hit(g, radius);
        return g;
    }

    static GameObject Look(GameObject g, Material material = null)
    {
        // The material may be null, as for the drop template and its symbol, which call Look
        // without one.
        g.AddComponent<Renderer>().material = material;
        return g;
    }

    static GameObject Cam(GameObject g, string tag = null)
    {
        g.AddComponent<Camera>();
        // The tag is set only when given. Among the cameras, only camnonvr is tagged MainCamera.
        if (tag != null) g.tag = tag;
        return g;
    }

    // ---- splash, downloader, menu ----

    static void Splash()
    {
        GameObject splash = Obj("Splash");
        var texture = splash.AddComponent<GUITexture>();
        // Alpha starts at 1, so a print right after load shows "guitexture Splash: alpha 1".
        texture.color = new Color(1, 1, 1, 1);
        var s = Add<splashscreen>(splash);
        s.guiObject = texture;
        s.fadeTime = 1;
        // 1 is the index of "downloader" in Program.SceneNames and in the order Register uses.
        s.nextscene = 1;
    }

    static void Downloader()
    {
        var d = Add<LoadStreamedLevel>(Obj("Downloader"));
        d.BundleVersion = 1;
        d.ProVersion = true;
        d.BundleFileSize = BundleFileSizeMb;
    }

    static void Menu()
    {
        GameObject camera = Cam(Obj("MenuCamera"));
        camera.AddComponent<AudioSource>();
        var m = Add<menu>(camera);
        // These arrays only fix the slot counts. Build later fills each null slot with a blank,
        // for example "techIcons[21]" as the last of 22.
        m.background = new Texture[5];
        m.MenuText = new[] { "Start Game", "Drone Upgrade", "Technology", "Settings", "Quit" };
        // The game writes rows 0, 1 and 3 at start; 4 and 5 show in debug mode only.
        m.SettingText = new[] { "View Distance", "Graphics Quality", "Cloud Sync", "Back", "Debug: F5 wipes the save", "Debug: F6 adds points" };
        m.StartGame_LevelStyle = new Texture[10];
        m.StartGame_Difficulty = new Texture[4];
        m.StartGame_GuiObjects = new Texture[27];
        m.MainMenuFrame = new Texture[2];
        m.techIcons = new Texture[22];
        m.uicon = new Texture[9];
        m.psym = new Texture[21];
        m.Weapon = new Texture[9];
        // int arrays are not art types, so these stay all zeros.
        m.drone1Params = new int[7];
        m.drone2Params = new int[7];
        m.drone3Params = new int[7];
        m.droneParamsValues = new int[7];
        // Seven labels, one for each slot of the seven-long drone parameter arrays.
        m.droneParamsValuesText = new[] { "hp", "hp regen", "m radar", "speed", "cannon rounds", "missiles", "laser charges" };
        m.weaponParams = new int[10];
        m.weaponParamsDamageInfo = new int[10];
        // Ten names, matching the ten-long weapon arrays and the ten reload texts below. The tenth
        // reload text is empty for "Reserve".
        m.WeaponDescription = new[] { "Light Cannon", "Twin Cannon", "Rapid Cannon", "Light Missile", "Guided Missile",
            "Heavy Missile", "Ion Laser", "Plasma Laser", "Demolisher Smart Bomb", "Reserve" };
        m.weaponParamsTimerInfo = new[] { "Reload: 0.5 s", "Reload: 0.3 s", "Reload: 0.13 s", "Reload: 4.2 s", "Reload: 3.3 s",
            "Reload: 11.7 s", "Reload: 3.3 s", "Reload: 2.7 s", "Reload: 8.3 s", "" };

        // The drones' x is i * 4 - 4, giving -4, 0 and 4 inside a parent at z 12. The shared
        // highlight spot at local (2,0.5,-3) is therefore at world (2,0.5,9).
        GameObject drones = Obj("MenuDrones", null, new Vector3(0, 0, 12));
        GameObject highlight = Obj("HighlightPos", drones, new Vector3(2, 0.5f, -3));
        for (int i = 0; i < 3; i++)
        {
            var d = Add<DroneScriptMenu>(Obj("MenuDrone" + i, drones, new Vector3(i * 4 - 4, 0, 0)));
            d.DroneID = i;
            d.HiglightPos = highlight;
        }
    }

    // ---- oblivion ----

    static void Oblivion()
    {
        // Awake runs in creation order: environment, generator, mission controller, then the rest.
        var environment = Add<EnviromentSetup>(Obj("Environment"));
        var generator = Add<Generator>(Obj("Generator"));
        var mission = Add<MissionController>(Obj("MissionController"));
        Obj("_PrefabsToInstance");

        // The player.
        GameObject respawn = Obj("RespawnPoint", null, RespawnPosition);
        // Tagged "player", with radius 10 and drag 0.4. Its child points below are local to it, so
        // RaycastPos at z 12 sits just past the radius.
        GameObject player = Body(Obj("Player", null, RespawnPosition, "player"), PlayerRadius, PlayerDrag);
        player.AddComponent<AudioSource>();
        var p = Add<Player>(player);
        p.RespwawnPosition = respawn;
        p.RaycastPos = Obj("RaycastPos", player, new Vector3(0, 0, PlayerRadius + 2));
        p.ErrorRayStart = Obj("ErrorRayStart", player, new Vector3(0, -PlayerRadius - 2, 0));
        p.FirePosition1 = Obj("FirePosition1", player, new Vector3(-3, 0, 12));
        p.FirePosition2 = Obj("FirePosition2", player, new Vector3(3, 0, 12));
        p.firealignposition = Obj("firealignposition", player, new Vector3(0, 0, 100));
        p.RocketStart = Obj("RocketStart", player, new Vector3(0, -3, 12));
        p.ErrQtr1 = Obj("ErrQtr1", player);
        p.CrossToScale = Obj("Crosshair", player, new Vector3(0, 0, 60));
        p.LaserBeam = Obj("LaserBeam", player, new Vector3(0, 0, 12));
        Add<DeletetLaserRay>(Obj("LaserRay", p.LaserBeam));
        p.GUI_WarningSymbol = Inactive(Obj("WarningSymbol", player, new Vector3(0, 8, 40)));
        // These four text meshes are the ones PrintScreen lists as textmesh lines while the player
        // is active.
        p.TextMesh1 = HudText("HUD_Stores", player, new Vector3(-20, -10, 50));
        p.TextMesh2 = HudText("HUD_Counts", player, new Vector3(20, -10, 50));
        p.TextMesh3 = HudText("HUD_Info", player, new Vector3(0, 10, 50));
        p.TextMesh4 = HudText("HUD_Objective", player, new Vector3(0, 20, 50));
        p.RocketTargetIndicatorObject = Inactive(Obj("RocketTargetIndicator"));
        p.CrossTex = new Texture[3];
        p.speeches = new AudioClip[10];
        // .gameObject hands the object itself to the player while disableonstart stays on it.
        p.GameStateIndicator_DroneLost = Add<disableonstart>(Obj("GameStateIndicator_DroneLost")).gameObject;
        p.GameStateIndicator_GameOver = Add<disableonstart>(Obj("GameStateIndicator_GameOver")).gameObject;
        p.GameStateIndicator_MissionSucessfull = Add<disableonstart>(Obj("GameStateIndicator_MissionSucessfull")).gameObject;

        // Shared templates.
        GameObject explosion = Template("Explosion");
        // One bullet template serves the player and both helper drones.
        GameObject bullet = Body(Template("Bullet"), BulletRadius);
        Add<MyBullet>(bullet).ExplodeObject = explosion;
        GameObject rocket = PlayerRocket("Rocket_Object", RocketRadius, PlayerRocketSpeed, explosion, player);
        p.Bullet = bullet;
        p.Rocket_Object = rocket;
        // The big rocket differs from the small one only in radius 5 instead of 3 and speed 10
        // instead of 15; both share the one explosion template.
        p.Rocket_ObjectBIG = PlayerRocket("Rocket_ObjectBIG", BigRocketRadius, BigRocketSpeed, explosion, player);
        p.SmartBombBullet = Body(Template("SmartBombBullet"), BombRadius);
        var bomb = Add<smartbomb>(p.SmartBombBullet);
        bomb.PlayerShip = player;
        bomb.ExplodeObject = explosion;
        bomb.bomb_speed = BombSpeed;

        // Helper drones, following spots beside the player.
        p.Drone1 = HelperDrone("HelperDrone1", Obj("FollowPosition1", player, new Vector3(-25, 5, -15)), bullet);
        p.Drone2 = HelperDrone("HelperDrone2", Obj("FollowPosition2", player, new Vector3(25, 5, -15)), bullet);

        // Camera rig: the player moves NonVrCameraObject to itself and turns toward its rotation.
        GameObject cameraObject = Obj("NonVrCameraObject", null, RespawnPosition);
        p.Cardboard = cameraObject;
        GameObject cardboardMain = Obj("CardboardMain", null, RespawnPosition);
        // CardboardMain and NormalInputObject get rigidbodies with angular drag 10 but no
        // collider.
        Rigid(cardboardMain, 1, 0, InputTurnDrag);
        GameObject cardboardLocal = Obj("CardboardMain_local", cardboardMain);
        GameObject cardboardBase = Obj("CardboardBaseObject", cardboardLocal);
        GameObject inputObject = Obj("NormalInputObject");
        Rigid(inputObject, 1, 0, InputTurnDrag);
        GameObject rig = Obj("CameraRig", null, RespawnPosition);
        // The rig carries three components that share these objects: NonVRShiftY, NormalInput and
        // VRNotVR.
        var shift = Add<NonVRShiftY>(rig);
        shift.NonVrCameraObject = cameraObject;
        shift.CardboardMain = cardboardMain;
        shift.CardboardMain_local = cardboardLocal;
        shift.NormalInputObject = inputObject;
        shift.NormalInputObjectReference = Obj("NormalInputObjectReference", inputObject);
        shift.Head = Obj("Head");
        var input = Add<NormalInput>(rig);
        input.Enabled = true;
        input.SecondTouchEnabled = true;
        input.GUITextures = new Texture[3];
        var vr = Add<VRNotVR>(rig);
        vr.CardboardBaseObject = cardboardBase;
        // The two eye cameras sit 0.03 to either side of CardboardBaseObject.
        vr.camvr1 = Cam(Obj("camvr1", cardboardBase, new Vector3(-0.03f, 0, 0)));
        vr.camvr2 = Cam(Obj("camvr2", cardboardBase, new Vector3(0.03f, 0, 0)));
        vr.camnonvr = Cam(Obj("camnonvr", null, RespawnPosition), "MainCamera");
        // The flat-screen camera follows NonVrCameraObject and faces its forward direction.
        var follow = Add<FollowTransform>(vr.camnonvr);
        follow.targetTransform = cameraObject.transform;
        follow.faceForward = true;

        // Base station (tagged secure_outstand: the one Active_Tat leaves out), its ground mount and habitat.
        GameObject mount = Obj("Tat", null, BasePosition);
        GameObject bigTat = Obj("BigTat", null, BasePosition, "secure_outstand");
        Hit(bigTat, BaseRadius);
        GameObject laserMount = Obj("LaserMount", bigTat);
        var tat = Add<BIGTAT>(bigTat);
        tat.PlayerObject = player;
        tat.respawnObject = respawn;
        // The indicator sits 170 above BigTat's origin, so it is at world y 230.
        tat.ReadyIndicator = Obj("ReadyIndicator", bigTat, new Vector3(0, BaseRadius + 20, 0));
        tat.Laser_MainObject = laserMount;
        // The ray starts inactive, 500 ahead of its mount.
        tat.Laser_RayObject = Inactive(Obj("LaserRay", laserMount, new Vector3(0, 0, 500)));
        GameObject ring = Obj("BigTatRing", bigTat);
        // The ring spins at speed 10, and its arm stands out at the base radius, x 150.
        Add<BigTatrotate>(ring).speed = BaseSpin;
        Obj("BigTatRingArm", ring, new Vector3(BaseRadius, 0, 0));
        Add<habitatmain>(Obj("Habitat", null, HabitatPosition)).Player_object = player;

        // Environment objects and the level templates that render with the shared materials.
        Material[] mountains = { new Material("MountainMaterial"), new Material("MountainMaterial2"), new Material("MountainMaterial3") };
        var floorMaterial = new Material("FloorMaterial");
        GameObject floor = Look(Obj("Floor"), floorMaterial);
        // FloorDetail renders with the floor's material and has the floor as its Root.
        Add<SubmeshDeactivator>(Look(Obj("FloorDetail"), floorMaterial)).Root = floor;
        GameObject water = Obj("Water", null, new Vector3(0, WaterHeight, 0));
        GameObject reflection = Cam(Obj("ReflectionCamera", water, new Vector3(0, -ReflectionDepth, 0)));
        Add<ObliqueNear>(reflection).plane = water.transform;
        p.WatetObject = water;
        GameObject horizon = Look(Obj("StaticHoriziontMountains"), mountains[1]);
        var levelComponents = new GameObject[mountains.Length];
        for (int i = 0; i < mountains.Length; i++)
        {
            // The templates are named Mountain1 to Mountain3, tagged levelComponent, with collider
            // radius 100.
            levelComponents[i] = Look(Template("Mountain" + (i + 1), "levelComponent"), mountains[i]);
            Hit(levelComponents[i], LevelComponentRadius);
            Add<RandomRotation>(levelComponents[i]);
        }
        // The three structure templates are untagged and get collider radius 60.
        GameObject[] structures = { Template("Tower"), Template("Hangar"), Template("Antenna") };
        foreach (GameObject s in structures) Hit(s, StructureRadius);

        environment.Tat = mount;
        environment.Floor = floor;
        environment.Water = water;
        environment.StaticHoriziontMountains = horizon;
        environment.MountainMaterial = mountains[0];
        environment.MountainMaterial2 = mountains[1];
        environment.MountainMaterial3 = mountains[2];
        environment.FloorMaterial = floorMaterial;
        // Seven null slots, which Build fills as "Skybox_Container[0]" to "Skybox_Container[6]".
        environment.Skybox_Container = new Material[7];
        environment.FogColor_Container = new[] {
            new Color(0.80f, 0.70f, 0.52f), new Color(0.84f, 0.88f, 0.93f), new Color(0.55f, 0.66f, 0.55f), new Color(0.05f, 0.05f, 0.12f),
            new Color(0.62f, 0.72f, 0.64f), new Color(0.50f, 0.60f, 0.70f), new Color(0.30f, 0.32f, 0.45f), new Color(0.70f, 0.55f, 0.45f),
            new Color(0.40f, 0.45f, 0.50f), new Color(0.20f, 0.25f, 0.30f), new Color(0.12f, 0.14f, 0.22f) };
        // The four named fog colours are the first four of the eleven in the container.
        environment.Desert_FogColor = environment.FogColor_Container[0];
        environment.Snowfield_FogColor = environment.FogColor_Container[1];
        environment.Green_FogColor = environment.FogColor_Container[2];
        environment.Space_FogColor = environment.FogColor_Container[3];
        environment.vrmtp = 0.75f;

        // Ambient drones, one of them a jet.
        var ambient = new GameObject[3];
        for (int i = 0; i < ambient.Length; i++)
        {
            // The drones stand at x -300, 0 and 300, y 35, z 300, each tagged "drone". Only index
            // 0 gets Jet set.
            ambient[i] = Body(Obj("AmbientDrone", null, new Vector3(300 * i - 300, 35, 300), "drone"), DroneRadius, DroneDrag);
            var d = Add<Drone>(ambient[i]);
            d.ShipBody = player;
            d.OblivionDroneBody = Obj("DroneBody", ambient[i]);
            d.Jet = i == 0;
        }

        generator.respawn_point = respawn;
        generator.ShipBodyPosition = player;
        // The generator is handed the three live ambient drones, not inactive templates.
        generator.OblivionDroneForInstance = ambient;
        generator.CloningDistanceTreshold_secondary = 0.6f;
        for (int style = 1; style <= 10; style++)
        {
            // All ten styles share the same two arrays. GetField finds fields by exact name, so a
            // name that does not exist returns null and SetValue throws during the build.
            typeof(Generator).GetField("Structure_S" + style).SetValue(generator, structures);
            typeof(Generator).GetField("Structure_LevelS" + style).SetValue(generator, levelComponents);
        }

        // Enemy templates and the mission's power plants.
        GameObject dropTemplate = DropTemplate(player);
        // The enemy rocket is slower than the player's, at 8. Its indicator child starts inactive.
        GameObject enemyRocket = Body(Template("EnemyRocket"), RocketRadius);
        var er = Add<Rocket>(enemyRocket);
        er.rocket_speed = EnemyRocketSpeed;
        er.ExplodeObject = explosion;
        er.Player_object = player;
        er.Indicator = Inactive(Obj("RocketIndicator", enemyRocket));
        GameObject shipBullet = Body(Template("EnemyBullet"), BulletRadius);
        Add<enemyBullet>(shipBullet).ExplodeObject = explosion;
        GameObject beam = Template("EnemyLaserBeamroot");
        var enemy = (player, explosion, dropTemplate, enemyRocket);

        mission.Jet_Root = new[] { Jet("Jet1", enemy), Jet("Jet2", enemy) };
        mission.Bomber_Root = new[] { Bomber("Bomber1", enemy), Bomber("Bomber2", enemy) };
        // The first jet and the first bomber are what the carrier and the drone base hold as
        // CloneTypes. The harvester and Ultimate get empty arrays below.
        GameObject[] launched = { mission.Jet_Root[0], mission.Bomber_Root[0] };
        mission.FlyCarrier = Ship("FlyCarrier", 1, launched, enemy, shipBullet, beam);
        mission.FlyDroneBase = Ship("FlyDroneBase", 2, launched, enemy, shipBullet, beam);
        mission.FlyHarvester_ = Ship("FlyHarvester", 3, new GameObject[0], enemy, shipBullet, beam);
        mission.Ultimate = Ship("Ultimate", 4, new GameObject[0], enemy, shipBullet, beam);
        // The plants are given the player's small rocket template.
        mission.PowerPlant_Root = new[] { Plant("PowerPlant1", player, explosion, rocket), Plant("PowerPlant2", player, explosion, rocket) };
        mission.Drop_Root = dropTemplate;
        mission.DamageBoosterIndicator = Inactive(Obj("DamageBoosterIndicator"));
        mission.GamOver_Indicator = Inactive(Obj("GameOverIndicator"));

        // Scene helpers.
        Add<DestroyOnLoadingFalse>(Obj("Loading"));
        Add<xmlwriter>(Obj("SceneSaver"));
        // The ball is a live body at BallPosition, not a template, with radius 5, drag 0.5 and
        // speed 300.
        GameObject ball = Body(Obj("Ball", null, BallPosition), BallRadius, BallDrag);
        Add<RollABall>(ball).speed = BallSpeed;
        // The particle field starts inactive at the respawn spot and is set to follow the player's
        // transform.
        p.GFX_ParticleField = Inactive(Obj("GFX_ParticleField", null, RespawnPosition));
        Add<SmoothFollow2D>(p.GFX_ParticleField).target = player.transform;
    }

    static GameObject HudText(string name, GameObject parent, Vector3 position)
    {
        GameObject g = Obj(name, parent, position);
        g.AddComponent<TextMesh>();
        return g;
    }

    static GameObject PlayerRocket(string name, float radius, float speed, GameObject explosion, GameObject player)
    {
        GameObject g = Body(Template(name), radius);
        var r = Add<Rocket>(g);
        r.rocket_speed = speed;
        r.ExplodeObject = explosion;
        r.Player_object = player;
        return g;
    }

    static GameObject HelperDrone(string name, GameObject followPosition, GameObject bullet)
    {
        // The position is copied from the follow spot once, at build time.
        GameObject g = Obj(name, null, followPosition.transform.position);
        var h = Add<helperDrone>(g);
        h.FollowPosition = followPosition;
        h.Bullet = bullet;
        h.ShootObject = Obj("ShootObject", g, new Vector3(0, 0, 4));
        return g;
    }

    static GameObject DropTemplate(GameObject player)
    {
        // Tagged "drop". Its Renderer gets a null material, and its 12 symbol material slots are
        // filled by Build.
        GameObject g = Look(Template("Drop", "drop"));
        Hit(g, DropRadius);
        var d = Add<drop>(g);
        d.PlayerObject = player;
        d.IndicatorObject_symbol_source = new Material[12];
        d.IndicatorObject = Inactive(Obj("DropIndicator", g));
        // The symbol sits inside the inactive indicator, 20 above the drop's origin.
        d.IndicatorObject_symbol = Look(Obj("DropSymbol", d.IndicatorObject, new Vector3(0, DropRadius + 5, 0)));
        return g;
    }

    static GameObject Jet(string name, (GameObject player, GameObject explosion, GameObject drop, GameObject rocket) e)
    {
        // Tagged "jet", with radius 20, drag 1 and health 300.
        GameObject g = Body(Template(name, "jet"), JetRadius, JetDrag);
        var j = Add<jet>(g);
        j.BaseHealth = JetHealth;
        j.Player_Object = e.player;
        j.Missle_root = e.rocket;
        j.EXplosion_Root = e.explosion;
        j.drop = e.drop;
        return g;
    }

    static GameObject Bomber(string name, (GameObject player, GameObject explosion, GameObject drop, GameObject rocket) e)
    {
        GameObject g = Body(Template(name, "bomber"), BomberRadius, BomberDrag);
        var b = Add<bomber>(g);
        b.BaseHealth = BomberHealth;
        b.Player_Object = e.player;
        b.Missle_root = e.rocket;
        // The bomber's Missle_root and BomberMisslie are the same rocket template.
        b.BomberMisslie = e.rocket;
        b.EXplosion_Root = e.explosion;
        b.drop = e.drop;
        // The red indicator starts inactive 45 above the bomber, and Pray_Object is placed 40
        // ahead.
        b.Indicator_red = Inactive(Obj("Indicator_red", g, new Vector3(0, BomberRadius + 10, 0)));
        b.Pray_Object = Obj("Pray_Object", g, new Vector3(0, 0, BomberRadius + 5));
        return g;
    }

    static GameObject Ship(string name, int shipClass, GameObject[] launches,
        (GameObject player, GameObject explosion, GameObject drop, GameObject rocket) e, GameObject bullet, GameObject beam)
    {
        // Tagged "ship", with radius 120, drag 1 and mass 5. Every ship, whatever its class, gets
        // 4000 health.
        GameObject g = Body(Template(name, "ship"), ShipRadius, ShipDrag, ShipMass);
        g.AddComponent<AudioSource>();
        var s = Add<heavyship>(g);
        s.Class = shipClass;
        s.BaseHealth = ShipHealth;
        s.CloneTypes = launches;
        s.PlayerObject = e.player;
        s.Missle_root = e.rocket;
        s.EXplosion_Root = e.explosion;
        s.drop = e.drop;
        s.Bullet_root = bullet;
        // Only classes 3 and 4, the harvester and Ultimate, get the beam template.
        s.BeamObject_rootobject = shipClass > 2 ? beam : null;
        // Clones appear 150 below the ship, and missiles start 130 ahead.
        s.ClonePosition = Obj("ClonePosition", g, new Vector3(0, -ShipRadius - 30, 0));
        s.MissleStartPosition = Obj("MissleStartPosition", g, new Vector3(0, 0, ShipRadius + 10));
        s.ErrorRayStart = Obj("ErrorRayStart", g, new Vector3(0, 0, ShipRadius + 5));
        s.BulletPostions = new GameObject[4];
        for (int i = 0; i < 4; i++)
            s.BulletPostions[i] = Obj("BulletPosition" + i, g, new Vector3(i % 2 == 0 ? -ShipRadius - 10 : ShipRadius + 10, 0, i < 2 ? 40 : -40));
        return g;
    }

    static GameObject Plant(string name, GameObject player, GameObject explosion, GameObject rocket)
    {
        // Tagged "secure", while its core child carries secure_outstand. Because the plant is a
        // template, it and all its children start inactive.
        GameObject g = Template(name, "secure");
        Hit(g, PlantRadius);
        g.AddComponent<AudioSource>();
        Obj("PowerPlantCore", g, default, "secure_outstand");
        var pp = Add<PowerPlant>(g);
        pp.PlayerObject = player;
        pp.ExplodeObject = explosion;
        pp.Rocket_Object = rocket;
        // The light beam stands 120 above the plant, with the normal beam under it and the red
        // beam starting inactive.
        pp.lightbeam = Obj("LightBeam", g, new Vector3(0, PlantRadius, 0));
        pp.lightbeam_normal = Obj("LightBeamNormal", pp.lightbeam);
        pp.lightbeam_red = Inactive(Obj("LightBeamRed", pp.lightbeam));
        pp.kill_rockets_ray = Inactive(Obj("KillRocketsRay", g));
        return g;
    }
}

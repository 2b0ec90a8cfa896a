/// <summary>
/// Runs one mission scene. In Awake it copies difficulty, drone, graphics and upgrade values from
/// PlayerPrefs into mostly static fields. It then picks a setup method by
/// EnviromentSetup.EnviromentPresent, which copies enemies and power plants from template objects
/// to random positions. Each frame Update ages the banner texts, drains the radar and
/// damage-booster timers, recounts tagged objects now and then, and, once loading is done, checks
/// for a win or a loss. A win or loss starts a countdown that writes rank, upgrade points and
/// statistics to PlayerPrefs and loads the menu scene, while LateUpdate adds the session's time and
/// kills to the stored totals.
/// </summary>
[System.Serializable]
public class MissionController : UnityEngine.MonoBehaviour
{
		/// <summary>
		/// Scales the jet and bomber counts in every mission setup. PlayerPrefabsSetupFromMenu sets
		/// it from the VR flag and GraphicQualitySetting; a quality value outside 0 to 2 leaves the
		/// serialized value in place.
		/// </summary>
		public float VrMultiplier;
		/// <summary>
		/// Upgrade levels read from the keys weapons_0 to weapons_9. Indices 0 to 2 shorten the
		/// cannon reload and 3 to 5 the missile reload, one slot per drone type.
		/// </summary>
		public int[] weaponParams;
		/// <summary>
		/// Drone count at mission start, shown as the denominator of the drone line in sessioninfo.
		/// </summary>
		public int Player_TotalDroneAvaiable;
		
		[System.NonSerialized]
		public static string sessioninfo;
		
		/// <summary>
		/// Made visible while the drop-item damage booster timer runs and hidden in the frame it
		/// runs out.
		/// </summary>
		public UnityEngine.GameObject DamageBoosterIndicator;
		
		[System.NonSerialized]
		public static int DropItemDamageMultipiler;
		
		public float rank;
		public float upgrade;
		/// <summary>
		/// Throttles the win and loss checks in GameEnd to one evaluation every 1001 frames. It is
		/// a separate counter from gameendtimer.
		/// </summary>
		public int GameEndTimer;
		/// <summary>
		/// Set by each mission setup; when true, GameEnd counts the loss of the power plants as
		/// game over.
		/// </summary>
		public bool PowerPlantConditionsEnabled;
		public int gameoverDialogTimer;
		/// <summary>
		/// Activated when the game is lost through the power plants.
		/// </summary>
		public UnityEngine.GameObject GamOver_Indicator;
		
		[System.NonSerialized]
		public static bool insert_statistic_to_record;
		
		[System.NonSerialized]
		public static int Active_Jet;
		
		[System.NonSerialized]
		public static int Active_Bomber;
		
		[System.NonSerialized]
		public static int Active_Ship;
		
		/// <summary>
		/// One less than the number of objects tagged secure_outstand, so 0 means exactly one such
		/// object remains.
		/// </summary>
		[System.NonSerialized]
		public static int Active_Tat;
		
		/// <summary>
		/// Frame counter for LevelStatistic; a recount and text rebuild happen each time it passes
		/// 500.
		/// </summary>
		public int StatTimer;
		
		[System.NonSerialized]
		public static bool GameOver;
		
		/// <summary>
		/// Frames since a win or a loss latched. When it passes 800, the result is written to
		/// PlayerPrefs and the menu scene loads.
		/// </summary>
		public int gameendtimer;
		
		[System.NonSerialized]
		public static bool LevelSuccess;
		
		public int MissionUpdateTimer;
		/// <summary>
		/// Separate counters for InfoMessage and MissionObjective. Each text is cleared once its
		/// counter passes 750.
		/// </summary>
		public int message_timer;
		public int mission_timer;
		public string[] messages;
		
		[System.NonSerialized]
		public static string DisplayMessageLines;
		
		public int GlobalUpdate;
		/// <summary>
		/// Template objects copied by the matching cloner methods. For the array fields, one entry
		/// is picked at random for each copy.
		/// </summary>
		public UnityEngine.GameObject Ultimate;
		public UnityEngine.GameObject FlyCarrier;
		public UnityEngine.GameObject FlyDroneBase;
		public UnityEngine.GameObject FlyHarvester_;
		public UnityEngine.GameObject[] Jet_Root;
		public UnityEngine.GameObject Drop_Root;
		public UnityEngine.GameObject[] Bomber_Root;
		public UnityEngine.GameObject[] PowerPlant_Root;
		
		[System.NonSerialized]
		public static bool Game_Tat;
		
		[System.NonSerialized]
		public static int Game_Tat_Amount;
		
		[System.NonSerialized]
		public static bool Game_Carrier1;
		
		[System.NonSerialized]
		public static int Game_Carrier1_amount;
		
		[System.NonSerialized]
		public static bool Game_Carrier2;
		
		[System.NonSerialized]
		public static int Game_Carrier2_amount;
		
		/// <summary>
		/// Jet and bomber counts computed by the mission setups and passed to Jet_Cloner and
		/// Bomber_Cloner.
		/// </summary>
		[System.NonSerialized]
		public static int MaximumEnemyAmountOnLevel;
		
		[System.NonSerialized]
		public static int MaximumBomberAmountOnLevel;
		
		[System.NonSerialized]
		public static int InitialAmountOfPowerPlant;
		
		/// <summary>
		/// Computed as 10000 minus 2000 per difficulty step, e.g. 6000 at Difficulty 2 and 2000 at
		/// Difficulty 4.
		/// </summary>
		[System.NonSerialized]
		public static int CloningIntervall;
		
		/// <summary>
		/// Only the values 0, 1 and 2 select a multiplier in PlayerPrefabsSetupFromMenu.
		/// </summary>
		[System.NonSerialized]
		public static int GraphicQualitySetting;
		
		[System.NonSerialized]
		public static int ViewDistance;
		
		[System.NonSerialized]
		public static bool CannonBoost;
		
		[System.NonSerialized]
		public static int CannonBoost_time;
		
		[System.NonSerialized]
		public static int TotalHeavyEnemy;
		
		[System.NonSerialized]
		public static float CollectedUpgradePoints;
		
		[System.NonSerialized]
		public static bool RadarEnabled;
		
		[System.NonSerialized]
		public static int RadarTimer;
		
		[System.NonSerialized]
		public static int EnemyWave;
		
		[System.NonSerialized]
		public static int EnemyWaveToSurvive;
		
		[System.NonSerialized]
		public static bool IncomingMissle;
		
		[System.NonSerialized]
		public static int TotalEnemy;
		
		[System.NonSerialized]
		public static int TotalDropItem;
		
		[System.NonSerialized]
		public static string InfoMessage;
		
		[System.NonSerialized]
		public static bool Warning;
		
		[System.NonSerialized]
		public static bool DropItemDamageBooster;
		
		[System.NonSerialized]
		public static float DropItemDamageBooster_timer;
		
		[System.NonSerialized]
		public static int PowerPlant_GenerateRange;
		
		[System.NonSerialized]
		public static bool PowerPlant_Repair;
		
		[System.NonSerialized]
		public static int kills;
		
		[System.NonSerialized]
		public static int Player_health;
		
		[System.NonSerialized]
		public static int Player_health_regenrate;
		
		[System.NonSerialized]
		public static int Player_DroneAvaiable;
		
		[System.NonSerialized]
		public static int PlayerDroneType;
		
		[System.NonSerialized]
		public static int PlayerMaxHealth;
		
		[System.NonSerialized]
		public static float PlayerHealthRegenerate;
		
		[System.NonSerialized]
		public static int PlayerShieldTime;
		
		[System.NonSerialized]
		public static float PlayerRadarRange;
		
		[System.NonSerialized]
		public static float PlayerSpeed;
		
		[System.NonSerialized]
		public static int ShootingRange;
		
		[System.NonSerialized]
		public static int gun_storage;
		
		[System.NonSerialized]
		public static int rocket_storage;
		
		[System.NonSerialized]
		public static int electric_storage;
		
		[System.NonSerialized]
		public static int CannonMaxDamage;
		
		[System.NonSerialized]
		public static float CannonReloadTime;
		
		[System.NonSerialized]
		public static int MissileMaxDamage;
		
		[System.NonSerialized]
		public static float MissileReloadTime;
		
		[System.NonSerialized]
		public static int BigMissileMaxDamage;
		
		[System.NonSerialized]
		public static int LaserMaxDamage;
		
		[System.NonSerialized]
		public static float LaserReloadTime;
		
		[System.NonSerialized]
		public static int SmartBombMaxDamage;
		
		[System.NonSerialized]
		public static float SmartBombReloadTime;
		
		[System.NonSerialized]
		public static int SmartBombEnergyNeeds;
		
		/// <summary>
		/// Computed as 100 plus the stored health regeneration value, truncated to an int.
		/// </summary>
		[System.NonSerialized]
		public static int PowerPlanRepairRate;
		
		[System.NonSerialized]
		public static int Tech_DistanteTatLaser;
		
		[System.NonSerialized]
		public static int Tech_UpgradePointGenerator;
		
		[System.NonSerialized]
		public static int Tech_PowerPlantRegenerate;
		
		[System.NonSerialized]
		public static int Tech_PowerPlantSelfRegenerate;
		
		[System.NonSerialized]
		public static int Tech_AmmoSelfGenerate;
		
		[System.NonSerialized]
		public static int Tech_RocketSelfGenerate;
		
		[System.NonSerialized]
		public static int Tech_LaserSelfGenerate;
		
		[System.NonSerialized]
		public static int Tech_Drone;
		
		[System.NonSerialized]
		public static int Kills;
		
		[System.NonSerialized]
		public static int TAT_remain;
		
		[System.NonSerialized]
		public static int local_stat_totalkill;
		
		[System.NonSerialized]
		public static float local_stat_rankgot;
		
		[System.NonSerialized]
		public static float local_stat_upgradegot;
		
		[System.NonSerialized]
		public static float local_stat_totalgametime;
		
		[System.NonSerialized]
		public static int Difficulty;
		
		[System.NonSerialized]
		public static int MissionType;
		
		[System.NonSerialized]
		public static string MissionObjective;
		
		[System.NonSerialized]
		public static int tech_gen;
		
		[System.NonSerialized]
		public static int tech_tat;
		
		[System.NonSerialized]
		public static int tech_pow;
		
		[System.NonSerialized]
		public static int tech_fle;
		
		[System.NonSerialized]
		public static int tech_hab;
		
		public virtual void TechUpdate_LoadDatabase ()
		{
			tech_gen = UnityEngine.PlayerPrefs.GetInt("tech_gen");
			tech_tat = UnityEngine.PlayerPrefs.GetInt("tech_tat");
			tech_pow = UnityEngine.PlayerPrefs.GetInt("tech_pow");
			tech_fle = UnityEngine.PlayerPrefs.GetInt("tech_fle");
			tech_hab = UnityEngine.PlayerPrefs.GetInt("tech_hab");
		}
		
		/// <summary>
		/// Copies menu choices and upgrade values from PlayerPrefs into the player and weapon
		/// fields. Difficulty must already be set, because the drone count depends on it; Awake
		/// sets it first.
		/// </summary>
		public virtual void PlayerPrefabsSetupFromMenu ()
		{
			// Difficulty 1 gives 6 drones, and Difficulty 4 gives 3.
			Player_DroneAvaiable = 7 - Difficulty;
			Player_TotalDroneAvaiable = Player_DroneAvaiable;
			MissionType = 0;
			PlayerDroneType = UnityEngine.PlayerPrefs.GetInt("drone");
			GraphicQualitySetting = UnityEngine.PlayerPrefs.GetInt("GraphicQualitySetting");
			// VR mode uses a smaller multiplier than the same quality setting without VR, e.g.
			// quality 1 gives 0.6 in VR and 0.8 otherwise.
			if (UnityEngine.PlayerPrefs.GetInt("VRMode") == 1)
			{
				if (GraphicQualitySetting == 0)
				{
					VrMultiplier = 0.75f;
				}
				if (GraphicQualitySetting == 1)
				{
					VrMultiplier = 0.6f;
				}
				if (GraphicQualitySetting == 2)
				{
					VrMultiplier = 0.5f;
				}
			}
			else
			{
				if (GraphicQualitySetting == 0)
				{
					VrMultiplier = 1;
				}
				if (GraphicQualitySetting == 1)
				{
					VrMultiplier = 0.8f;
				}
				if (GraphicQualitySetting == 2)
				{
					VrMultiplier = 0.55f;
				}
			}
			ViewDistance = UnityEngine.PlayerPrefs.GetInt("ViewDistance");
			// Health is stored as a float, and the cast truncates it, e.g. 120.9 becomes 120.
			// Current health starts full.
			PlayerMaxHealth = (int)UnityEngine.PlayerPrefs.GetFloat("health");
			Player_health = PlayerMaxHealth;
			PlayerHealthRegenerate = UnityEngine.PlayerPrefs.GetFloat("health_regen");
			PlayerSpeed = UnityEngine.PlayerPrefs.GetFloat("drone_speed");
			// The cast truncates, e.g. a regeneration value of 2.5 gives 102.
			PowerPlanRepairRate = (int)(100 + UnityEngine.PlayerPrefs.GetFloat("health_regen"));
			PlayerRadarRange = UnityEngine.PlayerPrefs.GetFloat("radar_range");
			// The Player class's static radarRange gets half the stored range, e.g. 3000 becomes
			// 1500.
			Player.radarRange = PlayerRadarRange * 0.5f;
			UnityEngine.MonoBehaviour.print("Player.radarRange=" + Player.radarRange);
			// The stored ammo capacities are floats, so each is rounded to the nearest whole
			// number before use.
			gun_storage = (int)UnityEngine.Mathf.Round(UnityEngine.PlayerPrefs.GetFloat("gun_storage"));
			rocket_storage = (int)UnityEngine.Mathf.Round(UnityEngine.PlayerPrefs.GetFloat("rocket_storage"));
			electric_storage = (int)UnityEngine.Mathf.Round(UnityEngine.PlayerPrefs.GetFloat("electric_storage"));
			// A new array is made on every call. All ten keys are read, but the reload formulas
			// below read only indices 0 to 5.
			weaponParams = new int[10];
			for (int i = 0; i < 10; i += 1)
			{
				weaponParams[i] = UnityEngine.PlayerPrefs.GetInt("weapons_" + i);
			}
			// Each drone type has its own damage keys and its own weaponParams slots. A type other
			// than 0, 1 or 2 leaves all weapon fields at their earlier values.
			if (PlayerDroneType == 0)
			{
				CannonMaxDamage = UnityEngine.PlayerPrefs.GetInt("Gun_Damage0");
				// weaponParams[0] / 20 is integer division, so the reload shortens in steps: a
				// level of 45 gives 45 / 20 = 2, and 30 - 8 * 2 = 14.
				CannonReloadTime = 30 - 8 * (weaponParams[0] / 20);
				MissileMaxDamage = UnityEngine.PlayerPrefs.GetInt("Rocket_Damage0");
				MissileReloadTime = 250 - 60 * (weaponParams[3] / 20);
				BigMissileMaxDamage = UnityEngine.PlayerPrefs.GetInt("Rocket_Damage2");
				LaserMaxDamage = UnityEngine.PlayerPrefs.GetInt("Laser_Damage0");
				LaserReloadTime = 200;
				SmartBombMaxDamage = UnityEngine.PlayerPrefs.GetInt("Demolisher_Damage");
				SmartBombReloadTime = 250;
				SmartBombEnergyNeeds = 20;
			}
			if (PlayerDroneType == 1)
			{
				CannonMaxDamage = UnityEngine.PlayerPrefs.GetInt("Gun_Damage1");
				// The steps work the same from a base of 18: level 20 gives 18 - 8 = 10, and level
				// 39 still gives 10.
				CannonReloadTime = 18 - 8 * (weaponParams[1] / 20);
				MissileMaxDamage = UnityEngine.PlayerPrefs.GetInt("Rocket_Damage1");
				MissileReloadTime = 200 - 60 * (weaponParams[4] / 20);
				BigMissileMaxDamage = UnityEngine.PlayerPrefs.GetInt("Rocket_Damage2");
				LaserMaxDamage = UnityEngine.PlayerPrefs.GetInt("Laser_Damage1");
				LaserReloadTime = 200;
				SmartBombMaxDamage = UnityEngine.PlayerPrefs.GetInt("Demolisher_Damage");
				SmartBombReloadTime = 250;
				SmartBombEnergyNeeds = 20;
			}
			if (PlayerDroneType == 2)
			{
				CannonMaxDamage = UnityEngine.PlayerPrefs.GetInt("Gun_Damage2");
				// Here each step of 20 levels removes 4, e.g. level 20 gives 8 - 4 = 4.
				CannonReloadTime = 8 - 4 * (weaponParams[2] / 20);
				MissileMaxDamage = UnityEngine.PlayerPrefs.GetInt("Rocket_Damage1");
				MissileReloadTime = 175 - 60 * (weaponParams[5] / 20);
				BigMissileMaxDamage = UnityEngine.PlayerPrefs.GetInt("Rocket_Damage2");
				LaserMaxDamage = UnityEngine.PlayerPrefs.GetInt("Laser_Damage1");
				LaserReloadTime = 160;
				SmartBombMaxDamage = UnityEngine.PlayerPrefs.GetInt("Demolisher_Damage");
				SmartBombReloadTime = 500;
				SmartBombEnergyNeeds = 20;
			}
			UnityEngine.MonoBehaviour.print("PlayerDroneType=" + PlayerDroneType);
		}
		
		/// <summary>
		/// The order is required: Difficulty first, then the player values that depend on it, then
		/// the mission setup, which reads both Difficulty and VrMultiplier.
		/// </summary>
		public virtual void Awake ()
		{
			insert_statistic_to_record = false;
			// A stored value of 0 becomes Difficulty 1.
			Difficulty = UnityEngine.PlayerPrefs.GetInt("difficulty") + 1;
			PlayerPrefabsSetupFromMenu();
			TechUpdate_LoadDatabase();
			// Only EnviromentPresent values 1 to 10 select a setup. Any other value spawns no
			// enemies or power plants and leaves the objective text unset by this class.
			if (EnviromentSetup.EnviromentPresent == 1)
			{
				MissionType_1_Setup();
			}
			if (EnviromentSetup.EnviromentPresent == 2)
			{
				MissionType_2_Setup();
			}
			if (EnviromentSetup.EnviromentPresent == 3)
			{
				MissionType_3_Setup();
			}
			if (EnviromentSetup.EnviromentPresent == 4)
			{
				MissionType_4_Setup();
			}
			if (EnviromentSetup.EnviromentPresent == 5)
			{
				MissionType_5_Setup();
			}
			if (EnviromentSetup.EnviromentPresent == 6)
			{
				MissionType_6_Setup();
			}
			if (EnviromentSetup.EnviromentPresent == 7)
			{
				MissionType_7_Setup();
			}
			if (EnviromentSetup.EnviromentPresent == 8)
			{
				MissionType_8_Setup();
			}
			if (EnviromentSetup.EnviromentPresent == 9)
			{
				MissionType_9_Setup();
			}
			if (EnviromentSetup.EnviromentPresent == 10)
			{
				MissionType_10_Setup();
			}
		}
		
		/// <summary>
		/// Resets the per-session statistics and the outcome flags, then counts this start in the
		/// stored total of started games.
		/// </summary>
		public virtual void Start ()
		{
			local_stat_totalkill = 0;
			local_stat_rankgot = 0;
			local_stat_upgradegot = 0;
			local_stat_totalgametime = 0;
			// Starting at 500 makes the first Update push StatTimer to 501, so LevelStatistic
			// recounts the tagged objects at once.
			StatTimer = 500;
			CannonBoost_time = 0;
			gameendtimer = 0;
			LevelSuccess = false;
			GameOver = false;
			// The seeds make Active_Bomber 5 and Active_Ship 1 fail the win test and Active_Tat 1
			// fail the loss test, until real counts replace them.
			Active_Jet = 1;
			Active_Bomber = 5;
			Active_Ship = 1;
			Active_Tat = 1;
			int totalgamesessionstart = UnityEngine.PlayerPrefs.GetInt("stat_totalgamestart");
			totalgamesessionstart++;
			UnityEngine.PlayerPrefs.SetInt("stat_totalgamestart", totalgamesessionstart);
		}
		
		/// <summary>
		/// Runs the timers and statistics every frame. The outcome check is skipped while
		/// EnviromentSetup.LoadingGame is true, so its counters do not advance then.
		/// </summary>
		public virtual void Update ()
		{
			infoMessageModul();
			RadarModul();
			DamageBoosterMain();
			LevelStatistic();
			if (!EnviromentSetup.LoadingGame)
			{
				GameEnd();
			}
		}
		
		public virtual void LateUpdate ()
		{
			// Runs after every Update has finished, so it sees the insert_statistic_to_record flag
			// once GameEnd has raised it.
			SaveStatistic();
		}
		
		/// <summary>
		/// Counts the booster timer down by one per frame. With a timer of 3, the booster stays on
		/// for three frames, and on the fourth the indicator is hidden and the flag cleared.
		/// </summary>
		public virtual void DamageBoosterMain ()
		{
			if (!(DropItemDamageBooster_timer <= 0))
			{
				if (DamageBoosterIndicator.active == false)
				{
					DamageBoosterIndicator.SetActive(true);
				}
				DropItemDamageBooster_timer--;
				DropItemDamageBooster = true;
			}
			else if (DropItemDamageBooster == true)
			{
				DamageBoosterIndicator.SetActive(false);
				DropItemDamageBooster = false;
			}
		}
		
		/// <summary>
		/// Checks the outcome conditions, sets the matching banner text, and, after a delay, writes
		/// rewards and statistics before loading the menu scene.
		/// </summary>
		public virtual void GameEnd ()
		{
			GameEndTimer++;
			// The counter must reach 1001 before an evaluation, then starts again from 0.
			if (GameEndTimer > 1000)
			{
				GameEndTimer = 0;
				// A win needs at most one tagged bomber and no ships.
				if (Active_Bomber < 2 && Active_Ship == 0)
				{
					LevelSuccess = true;
				}
				if (PowerPlantConditionsEnabled && Active_Tat == 0)
				{
					GameOver = true;
				}
				if (Player_DroneAvaiable == -1)
				{
					GameOver = true;
				}
			}
			// The delay counts only after an outcome has latched, and it keeps counting because
			// the flags stay set.
			if (LevelSuccess || GameOver)
			{
				gameendtimer++;
			}
			// The loss texts are set again every frame while GameOver holds, so infoMessageModul
			// cannot clear them for good.
			if (GameOver)
			{
				if (PowerPlantConditionsEnabled && Active_Tat == 0)
				{
					MissionObjective = "\nYou lost all power plants in the sector.";
					if (GamOver_Indicator.active == false)
					{
						GamOver_Indicator.SetActive(true);
					}
				}
				if (Player_DroneAvaiable == -1)
				{
					MissionObjective = "\nYou lost all of your avaiable drones.";
				}
			}
			// If both flags latch, this text replaces the loss text because it is assigned later,
			// and both branches below run.
			if (LevelSuccess)
			{
				if (Difficulty == 1)
				{
					MissionObjective = " WELL DONE LEVEL ACCOMPLISHED \nYour rank increased by 0.5 \n You got 0.5 upgrade point.\n\n";
				}
				if (Difficulty == 2)
				{
					MissionObjective = " WELL DONE LEVEL ACCOMPLISHED \nYour rank increased by 1 \n You got 2 upgrade point.\n\n";
				}
				if (Difficulty == 3)
				{
					MissionObjective = " WELL DONE LEVEL ACCOMPLISHED \nYour rank increased by 4 \n You got 3 upgrade point.\n\n";
				}
				if (Difficulty == 4)
				{
					MissionObjective = " WELL DONE LEVEL ACCOMPLISHED \nYour rank increased by 8 \n You got 6 upgrade point.\n\n";
				}
				// Puts the latest session statistics in the info banner next to the success text.
				MissionController.InfoMessage = MissionController.sessioninfo;
			}
			if (gameendtimer > 800)
			{
				if (GameOver)
				{
					UnityEngine.PlayerPrefs.SetFloat("stat_lastgametime", local_stat_totalgametime);
					UnityEngine.Application.LoadLevel("menu");
					insert_statistic_to_record = true;
				}
				if (LevelSuccess == true)
				{
					// Increments the stored count of completed missions before the
					// difficulty-specific reward.
					int missionsCompleted = UnityEngine.PlayerPrefs.GetInt("stat_missioncompletted");
					missionsCompleted++;
					UnityEngine.PlayerPrefs.SetInt("stat_missioncompletted", missionsCompleted);
					UnityEngine.PlayerPrefs.SetFloat("stat_lastgametime", local_stat_totalgametime);
					// Rewards by difficulty: 1 adds 0.5 rank and 0.5 upgrade points, 2 adds 1 and
					// 2, 3 adds 4 and 3, 4 adds 8 and 6. Each branch sets the statistic flag and
					// loads the menu.
					if (Difficulty == 1)
					{
						rank = UnityEngine.PlayerPrefs.GetFloat("rank");
						rank = rank + 0.5f;
						UnityEngine.PlayerPrefs.SetFloat("rank", rank);
						upgrade = UnityEngine.PlayerPrefs.GetFloat("upgradepoints");
						upgrade = upgrade + 0.5f;
						UnityEngine.PlayerPrefs.SetFloat("upgradepoints", upgrade);
						insert_statistic_to_record = true;
						UnityEngine.Application.LoadLevel("menu");
					}
					if (Difficulty == 2)
					{
						rank = UnityEngine.PlayerPrefs.GetFloat("rank");
						rank = rank + 1;
						UnityEngine.PlayerPrefs.SetFloat("rank", rank);
						upgrade = UnityEngine.PlayerPrefs.GetFloat("upgradepoints");
						upgrade = upgrade + 2;
						UnityEngine.PlayerPrefs.SetFloat("upgradepoints", upgrade);
						insert_statistic_to_record = true;
						UnityEngine.Application.LoadLevel("menu");
					}
					if (Difficulty == 3)
					{
						rank = UnityEngine.PlayerPrefs.GetFloat("rank");
						rank = rank + 4;
						UnityEngine.PlayerPrefs.SetFloat("rank", rank);
						upgrade = UnityEngine.PlayerPrefs.GetFloat("upgradepoints");
						upgrade = upgrade + 3;
						UnityEngine.PlayerPrefs.SetFloat("upgradepoints", upgrade);
						insert_statistic_to_record = true;
						UnityEngine.Application.LoadLevel("menu");
					}
					if (Difficulty == 4)
					{
						rank = UnityEngine.PlayerPrefs.GetFloat("rank");
						rank = rank + 8;
						UnityEngine.PlayerPrefs.SetFloat("rank", rank);
						upgrade = UnityEngine.PlayerPrefs.GetFloat("upgradepoints");
						upgrade = upgrade + 6;
						UnityEngine.PlayerPrefs.SetFloat("upgradepoints", upgrade);
						insert_statistic_to_record = true;
						UnityEngine.Application.LoadLevel("menu");
					}
				}
			}
		}
		
		/// <summary>
		/// Adds this session's time and kills to the stored totals. Clearing the flag at the end
		/// limits this to one addition for each time the flag is raised.
		/// </summary>
		public virtual void SaveStatistic ()
		{
			if (insert_statistic_to_record == true)
			{
				// Time.time is in seconds, so dividing by 60 gives minutes, e.g. 540 seconds gives
				// 9.
				local_stat_totalgametime = UnityEngine.Time.time / 60;
				float totalgametime = UnityEngine.PlayerPrefs.GetFloat("stat_totalgametime");
				totalgametime = totalgametime + local_stat_totalgametime;
				UnityEngine.PlayerPrefs.SetFloat("stat_totalgametime", totalgametime);
				UnityEngine.MonoBehaviour.print("local_stat_totalgametime=" + local_stat_totalgametime);
				int totalkill = UnityEngine.PlayerPrefs.GetInt("stat_totalkill");
				totalkill += local_stat_totalkill;
				UnityEngine.PlayerPrefs.SetInt("stat_totalkill", totalkill);
				insert_statistic_to_record = false;
			}
		}
		
		/// <summary>
		/// Every 501 frames it rebuilds the statistic text and the game time, and replaces the
		/// Active_ counts with counts of tagged objects.
		/// </summary>
		public virtual void LevelStatistic ()
		{
			StatTimer++;
			if (StatTimer > 500)
			{
				MissionController.sessioninfo = "______________________________\nSession Statistic\nAvaiable Drones: " + Player_DroneAvaiable + " / " + Player_TotalDroneAvaiable + "\nGame Time:" + (UnityEngine.Time.time / 60).ToString("F1") + " min\nTotal Kills: " + local_stat_totalkill + "\nCollected rank points: " + local_stat_rankgot + "\nCollected upgrade points: " + local_stat_upgradegot + "\n______________________________";
				local_stat_totalgametime = UnityEngine.Time.time / 60;
				StatTimer = 0;
				Active_Jet = GetAmount("jet");
				Active_Bomber = GetAmount("bomber");
				Active_Ship = GetAmount("ship");
				// Subtracting 1 means one object tagged secure_outstand is not counted as a power
				// plant in the loss test.
				Active_Tat = GetAmount("secure_outstand") - 1;
			}
		}
		
		/// <summary>
		/// FindGameObjectsWithTag returns only active objects, so hidden or destroyed objects drop
		/// out of the count.
		/// </summary>
		public virtual int GetAmount (string tag)
		{
			UnityEngine.GameObject[] go = UnityEngine.GameObject.FindGameObjectsWithTag(tag);
			return go.Length;
		}
		
		/// <summary>
		/// With Difficulty 2 and multiplier 1, this gives 8 jets, 18 bombers and a cloning interval
		/// of 6000. Mathf.Round rounds .5 to the even number, so Difficulty 1 gives 6.5, which
		/// becomes 6 jets.
		/// </summary>
		public virtual void MissionType_1_Setup ()
		{
			PowerPlantConditionsEnabled = true;
			MaximumEnemyAmountOnLevel = (int)UnityEngine.Mathf.Round((5 + Difficulty * 1.5f) * VrMultiplier);
			MaximumBomberAmountOnLevel = (int)UnityEngine.Mathf.Round((14 + Difficulty * 2) * VrMultiplier);
			InitialAmountOfPowerPlant = 3;
			CloningIntervall = 10000 - Difficulty * 2000;
			MissionController.MissionObjective = "| MISSION OBJECTIVE |\n1, Search and eliminate all bomber in the sector.\n2, Protect and repair the powerplants.";
			// Carriers appear only from Difficulty 2, with one carrier per difficulty step.
			if (Difficulty > 1)
			{
				FlyCarrier_Cloner(Difficulty);
			}
			// Power plants spawn between 800 and 1099 units high.
			PowerPlant_Cloner(InitialAmountOfPowerPlant, 800);
			Jet_Cloner(MaximumEnemyAmountOnLevel);
			Bomber_Cloner(MaximumBomberAmountOnLevel);
		}
		
		/// <summary>
		/// Mission 2 has fewer bombers than mission 1 and always spawns carriers; drone bases are
		/// added from Difficulty 3.
		/// </summary>
		public virtual void MissionType_2_Setup ()
		{
			PowerPlantConditionsEnabled = true;
			MaximumEnemyAmountOnLevel = (int)UnityEngine.Mathf.Round((5 + Difficulty * 1.5f) * VrMultiplier);
			MaximumBomberAmountOnLevel = (int)UnityEngine.Mathf.Round((10 + Difficulty * 2) * VrMultiplier);
			InitialAmountOfPowerPlant = 3;
			CloningIntervall = 10000 - Difficulty * 2000;
			MissionController.MissionObjective = "| MISSION OBJECTIVE |\n1, Search and eliminate all bomber in the sector.\n2, Protect and repair the powerplants.";
			FlyCarrier_Cloner(Difficulty);
			if (Difficulty > 2)
			{
				FlyDroneBase_Cloner(Difficulty - 1);
			}
			PowerPlant_Cloner(InitialAmountOfPowerPlant, 800);
			Jet_Cloner(MaximumEnemyAmountOnLevel);
			Bomber_Cloner(MaximumBomberAmountOnLevel);
		}
		
		public virtual void MissionType_3_Setup ()
		{
			PowerPlantConditionsEnabled = true;
			MaximumEnemyAmountOnLevel = (int)UnityEngine.Mathf.Round((5 + Difficulty * 1.5f) * VrMultiplier);
			MaximumBomberAmountOnLevel = (int)UnityEngine.Mathf.Round((10 + Difficulty * 2) * VrMultiplier);
			InitialAmountOfPowerPlant = 3;
			CloningIntervall = 10000 - Difficulty * 2000;
			MissionController.MissionObjective = "| MISSION OBJECTIVE |\n1, Search and eliminate all bomber in the sector.\n2, Protect and repair the powerplants.";
			FlyCarrier_Cloner(Difficulty);
			if (Difficulty > 2)
			{
				// 1 + Difficulty - 1 equals Difficulty, so Difficulty 3 gives 3 drone bases.
				FlyDroneBase_Cloner(1 + Difficulty - 1);
			}
			if (Difficulty > 3)
			{
				FlyHarvester_Cloner(Difficulty - 1);
			}
			PowerPlant_Cloner(InitialAmountOfPowerPlant, 1100);
			Jet_Cloner(MaximumEnemyAmountOnLevel);
			Bomber_Cloner(MaximumBomberAmountOnLevel);
		}
		
		/// <summary>
		/// Mission 4 spawns no carriers; drone bases and harvesters each number Difficulty + 1.
		/// </summary>
		public virtual void MissionType_4_Setup ()
		{
			PowerPlantConditionsEnabled = true;
			MaximumEnemyAmountOnLevel = (int)UnityEngine.Mathf.Round((5 + Difficulty * 1.5f) * VrMultiplier);
			MaximumBomberAmountOnLevel = (int)UnityEngine.Mathf.Round((12 + Difficulty * 2) * VrMultiplier);
			InitialAmountOfPowerPlant = 3;
			CloningIntervall = 10000 - Difficulty * 2000;
			MissionController.MissionObjective = "| MISSION OBJECTIVE |\n1, Search and eliminate all bomber in the sector.\n2, Protect and repair the powerplants.";
			FlyDroneBase_Cloner(1 + Difficulty);
			FlyHarvester_Cloner(1 + Difficulty);
			PowerPlant_Cloner(InitialAmountOfPowerPlant, 1300);
			Jet_Cloner(MaximumEnemyAmountOnLevel);
			Bomber_Cloner(MaximumBomberAmountOnLevel);
		}
		
		public virtual void MissionType_5_Setup ()
		{
			PowerPlantConditionsEnabled = true;
			MaximumEnemyAmountOnLevel = (int)UnityEngine.Mathf.Round((5 + Difficulty * 1.5f) * VrMultiplier);
			MaximumBomberAmountOnLevel = (int)UnityEngine.Mathf.Round((12 + Difficulty * 2) * VrMultiplier);
			InitialAmountOfPowerPlant = 3;
			CloningIntervall = 10000 - Difficulty * 2000;
			MissionController.MissionObjective = "| MISSION OBJECTIVE |\n1, Search and eliminate all bomber in the sector.\n2, Protect and repair the powerplants.";
			FlyCarrier_Cloner(Difficulty);
			// At Difficulty 1 this passes 0, so the loop runs no times and no drone base appears.
			FlyDroneBase_Cloner(Difficulty - 1);
			if (Difficulty > 2)
			{
				FlyHarvester_Cloner(Difficulty);
			}
			PowerPlant_Cloner(InitialAmountOfPowerPlant, 1300);
			Jet_Cloner(MaximumEnemyAmountOnLevel);
			Bomber_Cloner(MaximumBomberAmountOnLevel);
		}
		
		/// <summary>
		/// Mission 6 raises the base jet and bomber counts and spawns six power plants higher up,
		/// between 1500 and 1799.
		/// </summary>
		public virtual void MissionType_6_Setup ()
		{
			PowerPlantConditionsEnabled = true;
			MaximumEnemyAmountOnLevel = (int)UnityEngine.Mathf.Round((9 + Difficulty * 1.5f) * VrMultiplier);
			MaximumBomberAmountOnLevel = (int)UnityEngine.Mathf.Round((20 + Difficulty * 2) * VrMultiplier);
			InitialAmountOfPowerPlant = 6;
			CloningIntervall = 10000 - Difficulty * 2000;
			MissionController.MissionObjective = "| MISSION OBJECTIVE |\n1, Search and eliminate all bomber in the sector.\n2, Protect and repair the powerplants.";
			FlyCarrier_Cloner(Difficulty);
			FlyDroneBase_Cloner(Difficulty - 1);
			if (Difficulty > 2)
			{
				FlyHarvester_Cloner(Difficulty);
			}
			PowerPlant_Cloner(InitialAmountOfPowerPlant, 1500);
			Jet_Cloner(MaximumEnemyAmountOnLevel);
			Bomber_Cloner(MaximumBomberAmountOnLevel);
		}
		
		/// <summary>
		/// Mission 7 spawns Difficulty + 1 carriers and Difficulty drone bases and harvesters;
		/// MissionType_8_Setup repeats the same numbers.
		/// </summary>
		public virtual void MissionType_7_Setup ()
		{
			PowerPlantConditionsEnabled = true;
			MaximumEnemyAmountOnLevel = (int)UnityEngine.Mathf.Round((8 + Difficulty * 1.5f) * VrMultiplier);
			MaximumBomberAmountOnLevel = (int)UnityEngine.Mathf.Round((11 + Difficulty * 2) * VrMultiplier);
			InitialAmountOfPowerPlant = 3;
			CloningIntervall = 10000 - Difficulty * 2000;
			MissionController.MissionObjective = "| MISSION OBJECTIVE |\n1, Search and eliminate all bomber in the sector.\n2, Protect and repair the powerplants.";
			FlyCarrier_Cloner(1 + Difficulty);
			FlyDroneBase_Cloner(1 + Difficulty - 1);
			FlyHarvester_Cloner(1 + Difficulty - 1);
			PowerPlant_Cloner(InitialAmountOfPowerPlant, 1300);
			Jet_Cloner(MaximumEnemyAmountOnLevel);
			Bomber_Cloner(MaximumBomberAmountOnLevel);
		}
		
		public virtual void MissionType_8_Setup ()
		{
			PowerPlantConditionsEnabled = true;
			MaximumEnemyAmountOnLevel = (int)UnityEngine.Mathf.Round((8 + Difficulty * 1.5f) * VrMultiplier);
			MaximumBomberAmountOnLevel = (int)UnityEngine.Mathf.Round((11 + Difficulty * 2) * VrMultiplier);
			InitialAmountOfPowerPlant = 3;
			CloningIntervall = 10000 - Difficulty * 2000;
			MissionController.MissionObjective = "| MISSION OBJECTIVE |\n1, Search and eliminate all bomber in the sector.\n2, Protect and repair the powerplants.";
			FlyCarrier_Cloner(1 + Difficulty);
			FlyDroneBase_Cloner(1 + Difficulty - 1);
			FlyHarvester_Cloner(1 + Difficulty - 1);
			PowerPlant_Cloner(InitialAmountOfPowerPlant, 1300);
			Jet_Cloner(MaximumEnemyAmountOnLevel);
			Bomber_Cloner(MaximumBomberAmountOnLevel);
		}
		
		/// <summary>
		/// Mission 9 turns off the power plant loss condition and asks the player to clear the
		/// sector.
		/// </summary>
		public virtual void MissionType_9_Setup ()
		{
			PowerPlantConditionsEnabled = false;
			MaximumEnemyAmountOnLevel = (int)UnityEngine.Mathf.Round((8 + Difficulty * 1.5f) * VrMultiplier);
			MaximumBomberAmountOnLevel = (int)UnityEngine.Mathf.Round((11 + Difficulty * 2) * VrMultiplier);
			InitialAmountOfPowerPlant = 3;
			CloningIntervall = 10000 - Difficulty * 2000;
			MissionController.MissionObjective = "| MISSION OBJECTIVE |\nClear the sector from all enemy object.";
			FlyCarrier_Cloner(1 + Difficulty);
			FlyDroneBase_Cloner(1 + Difficulty - 1);
			FlyHarvester_Cloner(1 + Difficulty - 1);
			// The flag was set to false above, so no power plants spawn in this mission.
			if (PowerPlantConditionsEnabled)
			{
				PowerPlant_Cloner(InitialAmountOfPowerPlant, 1500);
			}
			Jet_Cloner(MaximumEnemyAmountOnLevel);
			Bomber_Cloner(MaximumBomberAmountOnLevel);
		}
		
		/// <summary>
		/// Mission 10 matches mission 9 and adds one Ultimate object.
		/// </summary>
		public virtual void MissionType_10_Setup ()
		{
			PowerPlantConditionsEnabled = false;
			MaximumEnemyAmountOnLevel = (int)UnityEngine.Mathf.Round((8 + Difficulty * 1.5f) * VrMultiplier);
			MaximumBomberAmountOnLevel = (int)UnityEngine.Mathf.Round((11 + Difficulty * 2) * VrMultiplier);
			InitialAmountOfPowerPlant = 3;
			CloningIntervall = 10000 - Difficulty * 2000;
			MissionController.MissionObjective = "| MISSION OBJECTIVE |\nClear the sector from all enemy object.";
			FlyCarrier_Cloner(1 + Difficulty);
			FlyDroneBase_Cloner(1 + Difficulty - 1);
			FlyHarvester_Cloner(1 + Difficulty - 1);
			Ultimate_Cloner(1);
			if (PowerPlantConditionsEnabled)
			{
				PowerPlant_Cloner(InitialAmountOfPowerPlant, 1500);
			}
			Jet_Cloner(MaximumEnemyAmountOnLevel);
			Bomber_Cloner(MaximumBomberAmountOnLevel);
		}
		
		/// <summary>
		/// Mission 11 adds two Ultimate objects and calls Bomber_Cloner twice, which doubles the
		/// bombers, e.g. 2 * 15 = 30 at Difficulty 2 with multiplier 1.
		/// </summary>
		public virtual void MissionType_11_Setup ()
		{
			PowerPlantConditionsEnabled = false;
			MaximumEnemyAmountOnLevel = (int)UnityEngine.Mathf.Round((8 + Difficulty * 1.5f) * VrMultiplier);
			MaximumBomberAmountOnLevel = (int)UnityEngine.Mathf.Round((11 + Difficulty * 2) * VrMultiplier);
			InitialAmountOfPowerPlant = 3;
			CloningIntervall = 10000 - Difficulty * 2000;
			MissionController.MissionObjective = "| MISSION OBJECTIVE |\n Clear the sector from all enemy object.";
			FlyCarrier_Cloner(1 + Difficulty);
			FlyDroneBase_Cloner(1 + Difficulty - 1);
			FlyHarvester_Cloner(1 + Difficulty - 1);
			Ultimate_Cloner(2);
			if (PowerPlantConditionsEnabled)
			{
				PowerPlant_Cloner(InitialAmountOfPowerPlant, 1900);
			}
			Jet_Cloner(MaximumEnemyAmountOnLevel);
			Bomber_Cloner(MaximumBomberAmountOnLevel);
			Bomber_Cloner(MaximumBomberAmountOnLevel);
		}
		
		/// <summary>
		/// With RadarTimer at 2, the timer reads 1, 0 and then -1, so the radar switches off on the
		/// third frame and an info text is posted.
		/// </summary>
		public virtual void RadarModul ()
		{
			if (RadarEnabled == true)
			{
				RadarTimer--;
				if (RadarTimer < 0)
				{
					RadarEnabled = false;
					MissionController.InfoMessage = " DISTANCE RADAR OUT OF CHARGE ";
				}
			}
		}
		
		/// <summary>
		/// Each text stays until its counter passes 750. message_timer is not reset when a new text
		/// arrives, so a text that replaces one already counting is cleared when the shared count
		/// passes 750.
		/// </summary>
		public virtual void infoMessageModul ()
		{
			if (MissionController.InfoMessage != string.Empty)
			{
				message_timer++;
				if (message_timer > 750)
				{
					message_timer = 0;
					// Clearing the banner also clears Warning.
					Warning = false;
					MissionController.InfoMessage = string.Empty;
				}
			}
			if (MissionObjective != string.Empty)
			{
				mission_timer++;
				if (mission_timer > 750)
				{
					mission_timer = 0;
					MissionObjective = string.Empty;
				}
			}
		}
		
		public virtual void DeployEnemyiesInTime ()
		{
		}
		
		/// <summary>
		/// Places each copy at a random x and z between -8000 and 8000, at a height of 2000.
		/// </summary>
		public virtual void Ultimate_Cloner (int amount)
		{
			int xyRange = 8000;
			for (int i = 0; i < amount; i += 1)
			{
				UnityEngine.Vector3 clonePosition = new UnityEngine.Vector3(UnityEngine.Random.Range(xyRange,-xyRange), 2000, UnityEngine.Random.Range(xyRange,-xyRange));
				UnityEngine.GameObject CloneItem = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Ultimate, clonePosition, UnityEngine.Quaternion.identity);
				// A copy takes the active state of its source, so activating it lets the template
				// stay inactive in the scene.
				CloneItem.SetActive(true);
			}
		}
		
		/// <summary>
		/// Spawns the given number of carriers 2000 units high; an amount of 0 or less spawns none.
		/// </summary>
		public virtual void FlyCarrier_Cloner (int amount)
		{
			int xyRange = 8000;
			for (int i = 0; i < amount; i += 1)
			{
				UnityEngine.Vector3 clonePosition = new UnityEngine.Vector3(UnityEngine.Random.Range(xyRange,-xyRange), 2000, UnityEngine.Random.Range(xyRange,-xyRange));
				UnityEngine.GameObject CloneItem = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(FlyCarrier, clonePosition, UnityEngine.Quaternion.identity);
				CloneItem.SetActive(true);
			}
		}
		
		/// <summary>
		/// Spawns drone bases the same way as FlyCarrier_Cloner.
		/// </summary>
		public virtual void FlyDroneBase_Cloner (int amount)
		{
			int xyRange = 8000;
			for (int i = 0; i < amount; i += 1)
			{
				UnityEngine.Vector3 clonePosition = new UnityEngine.Vector3(UnityEngine.Random.Range(xyRange,-xyRange), 2000, UnityEngine.Random.Range(xyRange,-xyRange));
				UnityEngine.GameObject CloneItem = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(FlyDroneBase, clonePosition, UnityEngine.Quaternion.identity);
				CloneItem.SetActive(true);
			}
		}
		
		/// <summary>
		/// Spawns harvesters the same way as FlyCarrier_Cloner.
		/// </summary>
		public virtual void FlyHarvester_Cloner (int amount)
		{
			int xyRange = 8000;
			for (int i = 0; i < amount; i += 1)
			{
				UnityEngine.Vector3 clonePosition = new UnityEngine.Vector3(UnityEngine.Random.Range(xyRange,-xyRange), 2000, UnityEngine.Random.Range(xyRange,-xyRange));
				UnityEngine.GameObject CloneItem = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(FlyHarvester_, clonePosition, UnityEngine.Quaternion.identity);
				CloneItem.SetActive(true);
			}
		}
		
		/// <summary>
		/// Picks a random jet template for each copy; the int form of Random.Range excludes its
		/// upper bound, so the index stays below Jet_Root.Length.
		/// </summary>
		public virtual void Jet_Cloner (int amount)
		{
			int xyRange = 8000;
			for (int i = 0; i < amount; i += 1)
			{
				// The int form of Random.Range excludes its upper bound, so jets start between 200
				// and 599 units high.
				UnityEngine.Vector3 clonePosition = new UnityEngine.Vector3(UnityEngine.Random.Range(xyRange,-xyRange), UnityEngine.Random.Range(200,600), UnityEngine.Random.Range(xyRange,-xyRange));
				UnityEngine.GameObject CloneItem = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Jet_Root[UnityEngine.Random.Range(0,Jet_Root.Length)], clonePosition, UnityEngine.Quaternion.identity);
				TotalEnemy++;
				CloneItem.SetActive(true);
			}
		}
		
		/// <summary>
		/// Drops start between 500 and 599 units high, and each one adds to TotalDropItem.
		/// </summary>
		public virtual void Drop_Cloner (int amount)
		{
			int xyRange = 8000;
			for (int i = 0; i < amount; i += 1)
			{
				UnityEngine.Vector3 clonePosition = new UnityEngine.Vector3(UnityEngine.Random.Range(xyRange,-xyRange), UnityEngine.Random.Range(500,600), UnityEngine.Random.Range(xyRange,-xyRange));
				UnityEngine.GameObject CloneItem = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Drop_Root, clonePosition, UnityEngine.Quaternion.identity);
				TotalDropItem++;
				CloneItem.SetActive(true);
			}
		}
		
		/// <summary>
		/// Bombers use a wider span, with x and z between -9000 and 9000.
		/// </summary>
		public virtual void Bomber_Cloner (int amount)
		{
			int xyRange = 9000;
			for (int i = 0; i < amount; i += 1)
			{
				UnityEngine.Vector3 clonePosition = new UnityEngine.Vector3(UnityEngine.Random.Range(xyRange,-xyRange), UnityEngine.Random.Range(200,600), UnityEngine.Random.Range(xyRange,-xyRange));
				TotalEnemy++;
				UnityEngine.GameObject CloneItem = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Bomber_Root[UnityEngine.Random.Range(0,Bomber_Root.Length)], clonePosition, UnityEngine.Quaternion.identity);
				CloneItem.SetActive(true);
			}
		}
		
		/// <summary>
		/// y is the lowest spawn height, and each plant is placed between y and y + 299.
		/// </summary>
		public virtual void PowerPlant_Cloner (int amount, int y)
		{
			int xyRange = 8000;
			for (int i = 0; i < amount; i += 1)
			{
				UnityEngine.Vector3 clonePosition = new UnityEngine.Vector3(UnityEngine.Random.Range(xyRange,-xyRange), UnityEngine.Random.Range(y,y + 300), UnityEngine.Random.Range(xyRange,-xyRange));
				UnityEngine.GameObject CloneItem = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(PowerPlant_Root[UnityEngine.Random.Range(0,PowerPlant_Root.Length)], clonePosition, UnityEngine.Quaternion.identity);
				CloneItem.SetActive(true);
			}
		}
}

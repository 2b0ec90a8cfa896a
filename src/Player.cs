/*
 * Runs the player's drone each frame: a launch countdown that pins it at the respawn point, engine
 * forces from NormalInput and the throttle, rotation that follows the Cardboard rig, forward
 * raycasts that pick targets, and weapons that spend shared ammo pools. Most cross-script state is
 * static, in MissionController or in fields here such as RocketTarget, LaserTarget, laserCharge
 * and the one-shot flags speechexec, music and PlaySound_GetItem. Update calls PRay before the
 * weapon methods, so each weapon sees this frame's target and crosshair scale. health_system runs
 * after the weapons and handles a loss by restarting the countdown and refilling ammo. Most timers
 * count Update calls, not seconds.
 */
using System;
using UnityEngine;
[Serializable()]
public class Player : MonoBehaviour
{
	public GameObject Cardboard;
	public GameObject NonVR;
	public GameObject RayRoot;
	public GameObject TextMesh1;
	public GameObject TextMesh2;
	public GameObject TextMesh3;
	public GameObject TextMesh4;
	public GameObject GUI_WarningSymbol;
	public GameObject WatetObject;
	public GameObject Cross;
	public GameObject Cardboard_cam1;
	public GameObject CrossToScale;
	public float drone_speed;
	public Vector3 GunBack_localPos;
	public GameObject FirePosition1;
	public GameObject FirePosition2;
	public GameObject LaserBeam;
	public Material PlayerDroneMaterial;
	public Texture PlayerDrone_Normale;
	public Texture PlayerDrone_Damage;
	/// <summary>
	/// While this is above zero, DroneDamageIndicator shows the damage texture and lowers it by one
	/// per frame.
	/// </summary>
	public static  int PlayerDrone_DamageTimer;
	public GameObject GFX_ParticleField;
	/// <summary>
	/// One-shot flag: ExternSoundEffectSystem plays CollectAudio once and clears it on the next
	/// Update.
	/// </summary>
	public static  bool PlaySound_GetItem;
	public static  int killed;
	public static  GameObject RocketTarget;
	public GameObject ErrQtr1;
	public GameObject ErrQtr2;
	public int StartWaitTimer;
	public GameObject RespwawnPosition;
	public  bool VREnabled;
	public float turnangle;
	public float turnangle_lerp;
	public float Lerp_canaonY;
	/// <summary>
	/// Base crosshair scale. PRay sets CrossSCaleLerp_target to 1× of this on a miss and 2.5× on an
	/// enemy hit. Cannon, rockets and crosshair textures compare against multiples of it: 1.1×,
	/// 1.2× and 2×.
	/// </summary>
	private float crossS = 0.01371517F;
	public bool able_to_shoot;
	public float shipDistanceFromCenter;
	public int periodicTimer;
	public int addspeed;
	public Camera nonvr;
	private int head_sensivity = 25;
	public int WeaponSet;
	public float speed_boos;
	public int EscapeSequence;
	public float health_precent;
	public static  bool tat_laser_execution;
	/// <summary>
	/// One-shot speech request: -1 plays speeches[0] and 1 to 9 play the clip at that index.
	/// ExternSoundEffectSystem resets it to 0 after one frame, whatever the value.
	/// </summary>
	public static  int speechexec;
	/// <summary>
	/// Set to 1 in Start, so Music01 plays once on the first Update. Any nonzero value is cleared
	/// after that.
	/// </summary>
	public static  int music;
	public GameObject Drone1;
	public GameObject Drone2;
	public static  int health;
	public  bool ReplaceOver;
	public int RegenerateTimer;
	public bool drone_lost;
	public int drone_lost_timer;
	public GameObject GameStateIndicator_DroneLost;
	public GameObject GameStateIndicator_GameOver;
	public GameObject GameStateIndicator_MissionSucessfull;
	public int ReloadIntervall;
	public GameObject SmartBombBullet;
	public int SmartBomb_reloadTime;
	public bool SmartBombTarget;
	public int multiple_timer;
	/// <summary>
	/// Shared energy pool: each laser shot costs 1 and each smart bomb costs
	/// MissionController.SmartBombEnergyNeeds.
	/// </summary>
	public static  int laserCharge;
	public int laserReload;
	public bool LaserFireEnabled;
	public static  GameObject LaserTarget;
	public int LaserDamage;
	public int LaserReloadTime;
	public int LaserMaxDamage;
	public int DamageMultipiler;
	public float throotle;
	public GameObject Engine_ob1;
	public GameObject Engine_ob2;
	public bool EngineGUI;
	public float aspeck;
	public Vector3 lastPosition;
	public  float dispSpeed;
	public float angle;
	public float angle2;
	public GameObject cam1;
	public Texture[] CrossTex;
	public Material MaterialS;
	public float TargetDistance2;
	public string TargetDistanceString;
	public string text;
	public string text2;
	public int TextCalckTime;
	public GameObject RocketTargetIndicatorObject;
	public GameObject Rocket_ObjectBIG;
	public int RocketTimerBIG;
	public GameObject Rocket_Object;
	public int RocketTimer;
	public GameObject RocketStart;
	public static  int RocketAmount;
	public int RocketRecreate;
	public static  int CannonAmount;
	public float intital_MC_CannonReloadTime;
	public GameObject Bullet;
	public int canonetimer;
	public GameObject firealignposition;
	public int collosionAvodience;
	public Vector3 Lastgoodpos;
	public int last_good_timer;
	public int missleTimer;
	public GameObject missleTarget;
	public int ShootTimer;
	public bool ShootEnabled;
	public static  GameObject CurrentTarget;
	public GameObject RaycastPos;
	public float CrossSCaleLerp;
	public float CrossSCaleLerp_target;
	public float CamFieldOfWiev;
	public float TargetDistance;
	public static  bool enemyInray;
	public  bool SecureinRange;
	public static  float radarRange;
	public GameObject ErrorRayStart;
	public bool REscueCorutune;
	public AudioClip Sounds_FR1;
	public AudioClip Sounds_Rocket1;
	public AudioClip Sounds_Rocket2;
	public AudioClip Sounds_Select;
	public AudioClip Sounds_IncomingMissle;
	public AudioClip Sounds_EngineStart;
	public AudioClip Sounds_PlasmaLaser;
	public AudioClip Sound_Tatlaser;
	public AudioClip CollectAudio;
	public AudioClip Music01;
	public AudioClip[] speeches;
	/// <summary>
	/// Seconds over which FPS averages frame rates before it publishes fps.
	/// </summary>
	public float updateInterval = 0.5F;
	private float accum;
	private int frames;
	private float timeleft;
	public float fps;
	public int sampleintervall;
	public int sampleCount;
	public float fpsaccum;
	public float avergaeFps;
	public float speed = 10F;
	public virtual void Start()
	{
		// Clears the cannon boost and the damage multiplier, so Cannon_Overcharge and
		// SmartBombSystem start in their plain modes.
		MissionController.CannonBoost_time = 0;
		MissionController.DropItemDamageMultipiler = 0;
		if (PlayerPrefs.GetInt("VRMode") == 1)
		{
			VREnabled = true;
		}
		else
		{
			VREnabled = false;
		}
		throotle = 65;
		music = 1;
		// 500 frames of launch countdown, handled at the top of Update.
		StartWaitTimer = 500;
		REscueCorutune = false;
		RocketAmount = MissionController.rocket_storage;
		CannonAmount = MissionController.gun_storage;
		laserCharge = MissionController.electric_storage;
		// Saved before any overcharge lowers MissionController.CannonReloadTime to 5.
		// Cannon_Overcharge writes it back when the boost ends.
		intital_MC_CannonReloadTime = MissionController.CannonReloadTime;
		Application.targetFrameRate = 60;
		health = MissionController.Player_health;
		// A missing key reads as 0. Update then divides by it in float arithmetic, which gives
		// infinity rather than an exception.
		drone_speed = PlayerPrefs.GetFloat("drone_speed");
		TechSetup_tech_fle();
		if (MissionController.GraphicQualitySetting == 0)
		{
			GFX_ParticleField.SetActive(true);
		}
		transform.position = RespwawnPosition.transform.position;
	}
	public virtual void Update()
	{
		if (!EnviromentSetup.LoadingGame)
		{
			// Countdown runs while StartWaitTimer is 0 or more, and it keeps the drone at the
			// respawn point with full health. It only counts down while Player_DroneAvaiable is
			// above -1. From 500: speech 0 at 250, engine sound and radar at 20, "ENGINE LAUNCH"
			// at 0. It then drops to -1, which ends this block.
			if (StartWaitTimer > -1)
			{
				MissionController.InfoMessage = "| ENGINE CHARGE FOR LAUNCH |\n[" + (500 - StartWaitTimer) + "/500]";
				if (StartWaitTimer == 250)
				{
					speechexec = -1;
				}
				health = MissionController.PlayerMaxHealth;
				if (StartWaitTimer == 0)
				{
					MissionController.InfoMessage = "| ENGINE LAUNCH |";
				}
				if (MissionController.Player_DroneAvaiable > -1)
				{
					StartWaitTimer--;
				}
				if (StartWaitTimer == 20)
				{
					audio.PlayOneShot(Sounds_EngineStart, 0.6F);
					MissionController.RadarEnabled = true;
					// Random.Range on ints excludes the upper bound, so the radar timer grows by
					// 80 to 119 times 50, that is 4000 to 5950.
					int TempRandomValue = UnityEngine.Random.Range(80, 120);
					MissionController.RadarTimer += (TempRandomValue * 50);
					MissionController.MissionObjective = string.Empty;
				}
				transform.position = RespwawnPosition.transform.position;
			}
			// First Escape press sets 1 and shows the prompt, and a tap resets it to 0. A second
			// press makes 2, and on the next frame the check below saves stats and loads the menu,
			// because it runs before the key is read.
			if (EscapeSequence == 1)
			{
				MissionController.InfoMessage = "| DO YOU WANT TO LEAVE THE GAME ? |\n\nYES: PRESS THE BACK BUTTON AGAIN\nNO: TAP THE SCREEN\n\n" + MissionController.sessioninfo;
				if (Input.touchCount > 0 || Input.GetMouseButton(0))
				{
					EscapeSequence = 0;
					MissionController.InfoMessage = string.Empty;
				}
			}
			if (EscapeSequence == 2)
			{
				MissionController.insert_statistic_to_record = true;
				PlayerPrefs.SetFloat("stat_lastgametime", MissionController.local_stat_totalgametime);
				Application.LoadLevel("menu");
			}
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				//Android back button
				EscapeSequence++;
			}
			periodicTimer++;
			// Housekeeping every 801 frames. If the drone is beyond 12000 units from the origin it
			// is sent to the respawn point, and the timer restarts at 600, so the next check comes
			// 201 frames later.
			if (periodicTimer > 800)
			{
				MissionController.PowerPlant_Repair = false;
				collosionAvodience = 0;
				periodicTimer = 0;
				shipDistanceFromCenter = Vector3.Distance(transform.position, new Vector3(0, 0, 0));
				if (shipDistanceFromCenter > 12000)
				{
					transform.position = RespwawnPosition.transform.position;
					periodicTimer = 600;
				}
				// Keeps the water object under the drone on the XZ plane once they drift more than
				// 2000 units apart.
				if (WatetObject != null)
					if (Vector2.Distance(new Vector2(WatetObject.transform.position.x, WatetObject.transform.position.z), new Vector2(transform.position.x, transform.position.z)) > 2000)
					{
						Vector3 tempWaterPosX = WatetObject.transform.position;
						tempWaterPosX.x = transform.position.x;
						WatetObject.transform.position = tempWaterPosX;
						Vector3 tempWaterPosZ = WatetObject.transform.position;
						tempWaterPosZ.z = transform.position.z;
						WatetObject.transform.position = tempWaterPosZ;
					}
				PlayerPrefs.SetInt("totalkills", killed);
			}
			//engine-----------
			if (!REscueCorutune)
			{
				// Engine forces are skipped while REscueCorutune_Exec lifts the drone. Input adds
				// sideways force (Velocity_x1 × 95) and forward force (Velocity_y1 × throotle × 2)
				// on top of the constant forward thrust below.
				if (NormalInput.Velocity_x1 != 0)
				{
					rigidbody.AddRelativeForce(-NormalInput.Velocity_x1 * 95, 0, 0);
				}
				speed_boos = (2000 / drone_speed) * 3;
				if (NormalInput.Velocity_y1 != 0)
				{
					rigidbody.AddRelativeForce(0, 0, NormalInput.Velocity_y1 * throotle * 2);
				}
				// throotle starts at 65. After launch, SpeedAjustHeadTilt sets it each frame to 0
				// or 160.
				if (TargetDistance > 100)
				{
					rigidbody.AddRelativeForce(0, 0, throotle);
				}
				else if (TargetDistance < 120)
				{
					rigidbody.AddRelativeForce(0, 0, throotle);
				}
				else
				{
					rigidbody.AddRelativeForce(0, 0, -30);
				}
			}
			if (VREnabled)
			{
				// The rig is moved onto the drone, and the drone turns toward the rig's rotation
				// with a Slerp factor of 1.2 × smoothDeltaTime. At 60 fps that closes about 2% of
				// the remaining angle per frame.
				Cardboard.transform.position = transform.position;
				transform.rotation = Quaternion.Slerp(transform.rotation, Cardboard.transform.rotation, Time.smoothDeltaTime * 1.2F);
				// Copies single quaternion components, not Euler angles, from the rig and the
				// drone into ErrQtr1's rotation.
				Quaternion tempRotationY = ErrQtr1.transform.rotation;
				tempRotationY.y = Cardboard.transform.rotation.y;
				ErrQtr1.transform.rotation = tempRotationY;
				Quaternion tempRotationZ = ErrQtr1.transform.rotation;
				tempRotationZ.z = transform.rotation.z;
				ErrQtr1.transform.rotation = tempRotationZ;
			}
			else
			{
				Cardboard.transform.position = transform.position;
				transform.rotation = Quaternion.Slerp(transform.rotation, Cardboard.transform.rotation, Time.smoothDeltaTime * 1.2F);
				Quaternion tempRotationY = ErrQtr1.transform.rotation;
				tempRotationY.y = Cardboard.transform.rotation.y;
				ErrQtr1.transform.rotation = tempRotationY;
				Quaternion tempRotationZ = ErrQtr1.transform.rotation;
				tempRotationZ.z = transform.rotation.z;
				ErrQtr1.transform.rotation = tempRotationZ;
			}
			// Angle in degrees between the drone's forward axis and its rocket target, or 150 when
			// there is none.
			if (RocketTarget != null)
			{
				Vector3 targetDir = RocketTarget.transform.position - transform.position;
				Vector3 forward = transform.forward;
				angle = (Vector3.Angle(targetDir, forward));
			}
			else
			{
				angle = 150;
			}
			// PRay must come first: it sets LaserTarget, RocketTarget, enemyInray and the
			// crosshair target that the weapon calls below read.
			PRay();
			PRay_error();
			Canon();
			RocketLauncher();
			LaserSystem();
			Cannon_Overcharge();
			// The big launcher and smart bombs need drone type 2 or more. The laser needs type 1
			// or more, and that check is inside LaserSystem.
			if(MissionController.PlayerDroneType > 1)
			{
				RocketLauncherBIG();
				SmartBombSystem();
			}
			ExternSoundEffectSystem();
			NewGUIPlanes();
			CrossD();
			FPSStatistic();
			RocketTargetIndicator();
			REscueCorutune_Exec();
			SpeedAjustHeadTilt();
			health_system();
			HUDSystem();
			AmmoAutoReload();
			DroneDamageIndicator();
			if (Input.GetKeyDown(KeyCode.F4))
			{
				// Writes a screenshot at twice the screen resolution, named after the environment
				// preset and the game time.
				string screenshotPath = @"c:\temp\scr_" + EnviromentSetup.EnviromentPresent + "_" + Time.time + ".png";
				Application.CaptureScreenshot(screenshotPath, 2);
				print("Screenshot made" + screenshotPath);
			}
		}
	}
	public virtual void DroneDamageIndicator()
	{
		// Lowered by one per frame, so a value of 60 shows the damage texture for about a second
		// at the 60 fps target.
		if (PlayerDrone_DamageTimer > 0)
		{
			PlayerDrone_DamageTimer--;
		}
		// The damage texture also stays on while health is below 1200. The normal texture is only
		// reassigned when it is not already set.
		if (PlayerDrone_DamageTimer > 0 || health < 1200)
		{
			PlayerDroneMaterial.mainTexture = PlayerDrone_Damage;
		}
		else if (PlayerDroneMaterial.mainTexture != PlayerDrone_Normale)
		{
			PlayerDroneMaterial.mainTexture = PlayerDrone_Normale;
		}
	}
	public virtual void ExternSoundEffectSystem()
	{
		// Each flag is consumed here: its sound plays once and the flag is cleared, so setting it
		// again replays it.
		if (PlaySound_GetItem)
		{
			audio.PlayOneShot(CollectAudio, 0.6F);
			PlaySound_GetItem = false;
		}
		if (tat_laser_execution)
		{
			audio.PlayOneShot(Sound_Tatlaser, 0.6F);
			tat_laser_execution = false;
		}
		if (music != 0)
		{
			if (music == 1)
			{
				audio.PlayOneShot(Music01, 0.7F);
			}
			music = 0;
		}
		// speeches needs at least 10 clips for value 9. Nonzero values with no case play nothing
		// but are still cleared.
		if (speechexec != 0)
		{
			float VolSpeech = 0.25F;
			if (speechexec == -1)
			{
				audio.PlayOneShot(speeches[0], VolSpeech);
			}
			if (speechexec == 1)
			{
				audio.PlayOneShot(speeches[1], VolSpeech);
			}
			if (speechexec == 2)
			{
				audio.PlayOneShot(speeches[2], VolSpeech);
			}
			if (speechexec == 3)
			{
				audio.PlayOneShot(speeches[3], VolSpeech);
			}
			if (speechexec == 4)
			{
				audio.PlayOneShot(speeches[4], VolSpeech);
			}
			if (speechexec == 5)
			{
				audio.PlayOneShot(speeches[5], VolSpeech);
			}
			if (speechexec == 6)
			{
				audio.PlayOneShot(speeches[6], VolSpeech);
			}
			if (speechexec == 7)
			{
				audio.PlayOneShot(speeches[7], VolSpeech);
			}
			if (speechexec == 8)
			{
				audio.PlayOneShot(speeches[8], VolSpeech);
			}
			if (speechexec == 9)
			{
				audio.PlayOneShot(speeches[9], VolSpeech);
			}
			speechexec = 0;
		}
	}
	public virtual void TechSetup_tech_fle()
	{
		// tech_fle 0 shows no drones, 1 shows Drone1 and 2 or 3 show both. Any other value leaves
		// them as they are.
		if (MissionController.tech_fle == 0)
		{
			Drone1.SetActive(false);
			Drone2.SetActive(false);
		}
		if (MissionController.tech_fle == 1)
		{
			Drone1.SetActive(true);
			Drone2.SetActive(false);
		}
		if (MissionController.tech_fle == 2)
		{
			Drone1.SetActive(true);
			Drone2.SetActive(true);
		}
		if (MissionController.tech_fle == 3)
		{
			Drone1.SetActive(true);
			Drone2.SetActive(true);
		}
	}
	public virtual void health_system()
	{
		// Below max health, health gains PlayerHealthRegenerate every 201 frames. AmmoAutoReload
		// later caps it at max. Example: 1000 plus a regen of 50 gives 1050.
		if (health < MissionController.PlayerMaxHealth)
		{
			RegenerateTimer++;
			if (RegenerateTimer > 200)
			{
				health = (int)(health + MissionController.PlayerHealthRegenerate);
				RegenerateTimer = 0;
			}
		}
		// The else binds to the inner if. With no spare drones, the drone-lost indicator is
		// neither shown nor hidden here.
		if (MissionController.Player_DroneAvaiable > 0)
		if (drone_lost_timer > 0)
		{
			drone_lost_timer--;
			if (!GameStateIndicator_DroneLost.active)
			{
				GameStateIndicator_DroneLost.SetActive(true);
			}
		}
		else
		{
			if (GameStateIndicator_DroneLost.active)
			{
				GameStateIndicator_DroneLost.SetActive(false);
			}
		}
		if (MissionController.LevelSuccess)
		{
			// The active check makes speech 4 queue only once, on the frame the indicator first
			// appears.
			if (!GameStateIndicator_MissionSucessfull.active)
			{
				GameStateIndicator_MissionSucessfull.SetActive(true);
				speechexec = 4;
			}
		}
		// A loss needs health below zero; exactly 0 does not count. Restarting the countdown pins
		// the drone at the respawn point and holds health at max. Example: one spare drone leaves
		// 0, and the countdown still runs. The next loss makes -1, which sets game over once and
		// stops the countdown in Update.
		if (health < 0)
		{
			drone_lost_timer = 400;
			StartWaitTimer = 500;
			health = MissionController.PlayerMaxHealth;
			MissionController.Player_DroneAvaiable--;
			if (MissionController.Player_DroneAvaiable < 0 && !MissionController.GameOver)
			{
				GameStateIndicator_GameOver.SetActive(true);
				MissionController.MissionObjective = "| YOU LOST ALL OF YOUR YOUR DRONES |";
				speechexec = 2;
				MissionController.GameOver = true;
			}
			else
			{
				MissionController.MissionObjective = "| YOU HAVE " + MissionController.Player_DroneAvaiable + " DRONE AVAIABLE |";
				speechexec = 9;
			}
			// Refills all three pools to full storage and turns off both helper drones.
			RocketAmount = MissionController.rocket_storage;
			CannonAmount = MissionController.gun_storage;
			laserCharge = MissionController.electric_storage;
			Drone1.SetActive(false);
			Drone2.SetActive(false);
		}
	}
	public virtual void AmmoAutoReload()
	{
		ReloadIntervall++;
		// Refill tick every 201 frames. The tech_gen tiers add up: at 4, each tick gives cannon
		// +7, rockets +2 and charge +4. Each add is checked before it runs, so a pool can
		// overshoot and is then cut back by the clamps below.
		if (ReloadIntervall > 200)
		{
			if (CannonAmount == 0)
			{
				MissionController.MissionObjective = "| NO CANNON AMMO |\n| Ammo refills automatically when you return to the main base. |";
			}
			ReloadIntervall = 0;
			//refill
			if (MissionController.tech_gen > 0)
			{
				if (CannonAmount < MissionController.gun_storage)
				{
					CannonAmount += 2;
				}
				if (RocketAmount < MissionController.rocket_storage)
				{
					RocketAmount += 1;
				}
				if (laserCharge < MissionController.electric_storage)
				{
					laserCharge += 1;
				}
			}
			if (MissionController.tech_gen > 1)
			{
				if (CannonAmount < MissionController.gun_storage)
				{
					CannonAmount += 5;
				}
			}
			if (MissionController.tech_gen > 2)
			{
				if (RocketAmount < MissionController.rocket_storage)
				{
					RocketAmount += 1;
				}
			}
			if (MissionController.tech_gen > 3)
			{
				if (laserCharge < MissionController.electric_storage)
				{
					laserCharge += 3;
				}
			}
		}
		//limit
		if (CannonAmount > MissionController.gun_storage)
		{
			CannonAmount = MissionController.gun_storage;
		}
		if (RocketAmount > MissionController.rocket_storage)
		{
			RocketAmount = MissionController.rocket_storage;
		}
		if (laserCharge > MissionController.electric_storage)
		{
			laserCharge = MissionController.electric_storage;
		}
		if (health > MissionController.PlayerMaxHealth)
		{
			health = MissionController.PlayerMaxHealth;
		}
	}
	public virtual void SmartBombSystem()
	{
		// Reload counts down to -1 and a bomb needs it below 0. laserCharge must be strictly
		// greater than the bomb's energy cost.
		if (SmartBomb_reloadTime > -1)
		{
			SmartBomb_reloadTime--;
		}
		// A drop multiplier above 1 turns on bursts. multiple_timer only advances on frames where
		// all launch conditions hold. Ships get bombs at counts 1 and 20 (multiplier 2) or 1, 20
		// and 30 (multiplier 4); bombers get one at 1. After count 31, the reload starts.
		if(MissionController.DropItemDamageMultipiler > 1){
			if (SmartBomb_reloadTime < 0 && laserCharge > MissionController.SmartBombEnergyNeeds && LaserTarget != null)
			{
				multiple_timer++;
				if (MissionController.DropItemDamageMultipiler == 2){
					if (LaserTarget.gameObject.tag == "ship"){
						if (multiple_timer == 1){
							SmartBombCreate();
						}
						if (multiple_timer == 20){
							SmartBombCreate();
						}
						if (multiple_timer > 30)
						{
							SmartBomb_reloadTime = (int)MissionController.SmartBombReloadTime;
							multiple_timer = 0;
						}
					}
					if (LaserTarget.gameObject.tag == "bomber"){
						if (multiple_timer == 1){
							SmartBombCreate();
						}
						if (multiple_timer > 30)
						{
							SmartBomb_reloadTime = (int)MissionController.SmartBombReloadTime;
							multiple_timer = 0;
						}
					}
				}
				if (MissionController.DropItemDamageMultipiler == 4){
					if (LaserTarget.gameObject.tag == "ship"){
						if (multiple_timer == 1){
							SmartBombCreate();
						}
						if (multiple_timer == 20){
							SmartBombCreate();
						}
						if (multiple_timer == 30){
							SmartBombCreate();
						}
						if (multiple_timer > 30)
						{
							SmartBomb_reloadTime = (int)MissionController.SmartBombReloadTime;
							multiple_timer = 0;
						}
					}
					if (LaserTarget.gameObject.tag == "bomber"){
						if (multiple_timer == 1){
							SmartBombCreate();
						}
						if (multiple_timer > 30)
						{
							SmartBomb_reloadTime = (int)MissionController.SmartBombReloadTime;
							multiple_timer = 0;
						}
					}
				}
			}
		}
		else
		{
			// Plain mode: one bomb per reload, and only at targets tagged ship.
			if (SmartBomb_reloadTime < 0 && laserCharge > MissionController.SmartBombEnergyNeeds && LaserTarget != null && LaserTarget.gameObject.tag == "ship")
			{
				SmartBombCreate();
				SmartBomb_reloadTime = (int)MissionController.SmartBombReloadTime;
			}	
		}
	}
	/// <summary>
	/// Callers check that LaserTarget is not null. Since LaserSystem runs earlier in Update and
	/// clears LaserTarget when it fires, a bomb can only launch on frames where the laser did not.
	/// </summary>
	public virtual void SmartBombCreate()
	{
		laserCharge -= MissionController.SmartBombEnergyNeeds;
		GameObject localObjectSB = (GameObject)GameObject.Instantiate(SmartBombBullet, transform.position, transform.rotation);
		localObjectSB.GetComponent<smartbomb>().BombTarget = LaserTarget.gameObject;
		localObjectSB.SetActive(true);
	}
	public virtual void LaserSystem()
	{
		// Caps laserReload at the electric storage value before the countdown.
		if (laserReload > MissionController.electric_storage)
		{
			laserReload = MissionController.electric_storage;
		}
		LaserReloadTime = (int)MissionController.LaserReloadTime;
		if (MissionController.DropItemDamageBooster)
		{
			DamageMultipiler = MissionController.DropItemDamageMultipiler;
		}
		else
		{
			DamageMultipiler = 1;
		}
		// Example: LaserMaxDamage 100 with an active drop multiplier of 2 gives 200, and each hit
		// then does 100 to 240 after the int cast truncates.
		LaserMaxDamage = MissionController.LaserMaxDamage * DamageMultipiler;
		if (laserReload > -1)
		{
			laserReload--;
		}
		// Beam hides once laserReload drops below LaserReloadTime - 8. That means it is visible on
		// the firing frame and the next 8 calls.
		if (laserReload < (LaserReloadTime - 8) && LaserBeam.active)
		{
			LaserBeam.SetActive(false);
		}
		// A shot needs the reload below 0, an enemy in the ray, at least 1 charge, a target and
		// drone type 1 or more.
		if (laserReload < 0 && enemyInray && laserCharge > 0 && LaserTarget != null && MissionController.PlayerDroneType > 0)
		{
			LaserBeam.SetActive(true);
			LaserBeam.transform.LookAt(LaserTarget.transform.position);
			audio.PlayOneShot(Sounds_PlasmaLaser, 0.5F);
			laserReload = LaserReloadTime;
			laserCharge -= 1;
			LaserDamage = (int)UnityEngine.Random.Range(LaserMaxDamage * 0.5F, LaserMaxDamage * 1.2F);
			if (LaserTarget.gameObject.tag == "jet")
			{
				LaserTarget.GetComponent<jet>().health -= LaserDamage;
				MissionController.InfoMessage = "| " + LaserTarget.GetComponent<jet>().health + " - " + LaserDamage.ToString("F0") + " |";
			}
			if (LaserTarget.gameObject.tag == "bomber")
			{
				LaserTarget.GetComponent<bomber>().health -= LaserDamage;
				MissionController.InfoMessage = "| " + LaserTarget.GetComponent<bomber>().health + " - " + LaserDamage.ToString("F0") + " |";
			}
			if (LaserTarget.gameObject.tag == "ship")
			{
				LaserTarget.GetComponent<heavyship>().health -= LaserDamage;
				MissionController.InfoMessage = "| " + LaserTarget.GetComponent<heavyship>().health + " - " + LaserDamage.ToString("F0") + " |";
			}
			// Clearing the target means the next shot needs a fresh PRay hit.
			LaserTarget = null;
		}
	}
	public virtual void HUDSystem()
	{
		// SetActive is only called when the warning flag and the symbol's state differ.
		if (MissionController.Warning)
		{
			if (!GUI_WarningSymbol.active)
			{
				GUI_WarningSymbol.SetActive(true);
			}
		}
		else
		{
			if (GUI_WarningSymbol.active)
			{
				GUI_WarningSymbol.SetActive(false);
			}
		}
	}
	public virtual void SpeedAjustHeadTilt()
	{
		EngineGUI = true;
		// After launch this sets throotle every frame. It runs after PRay_error, so it replaces
		// whatever value PRay_error lowered it to.
		if (StartWaitTimer < 1)
		{
			if (SecureinRange == true)
			{
				throotle = 0;
			}
			else
			{
				throotle = 160;
			}
		}
	}
	public virtual void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime returns the fixed step. Example: 1 unit moved in 0.02
		// s is 50 units/s, shown as 500.
		dispSpeed = ((transform.position - lastPosition).magnitude / Time.deltaTime) * 10;
		lastPosition = transform.position;
	}
	public virtual void AngleDiff()
	{
		//THIS FUNCTION CALC ANGLE BETWEN GYRO AN PLayer FORWARD OBJECT
		Vector3 targetDir = Cardboard.transform.position - transform.position;
		Vector3 forward = transform.forward;
		// Angle in degrees between the drone's forward axis and the direction to the Cardboard
		// rig.
		angle2 = (Vector3.Angle(targetDir, forward));
	}
	public virtual void CrossD()
	{
		if (RocketTarget != null)
		{
			TargetDistance2 = Vector3.Distance(RocketTarget.transform.position, transform.position);
			// Targets over 1000 units away are dropped, but this frame's string still shows their
			// distance.
			if (TargetDistance2 > 1000)
			{
				RocketTarget = null;
			}
			TargetDistanceString = TargetDistance2.ToString("F2") + "m";
		}
		else
		{
			TargetDistanceString = "No Target";
		}
		// Textures are chosen from the crosshair target, not the lerped scale: below 1.2× base
		// gives texture 0, between 1.2× and 2× gives texture 2, above 2× gives texture 1. Exact
		// boundary values keep the current texture.
		if (CrossSCaleLerp_target < (crossS * 1.2F))
		{
			MaterialS.mainTexture = CrossTex[0];
		}
		if (CrossSCaleLerp_target < (crossS * 1.05F) && CrossSCaleLerp_target > (crossS * 1.01F))
		{
			audio.PlayOneShot(Sounds_Select, 0.8F);
		}
		if (CrossSCaleLerp_target > (crossS * 1.2F) && CrossSCaleLerp_target < (crossS * 2))
		{
			MaterialS.mainTexture = CrossTex[2];
		}
		if (CrossSCaleLerp_target > (crossS * 2))
		{
			MaterialS.mainTexture = CrossTex[1];
		}
	}
	public virtual void StringGeneratorForText()
	{
		TextCalckTime++;
		// Rebuilds the HUD strings every 26 frames. Only the health fraction is kept, in
		// health_precent.
		if (TextCalckTime > 25)
		{
			TextCalckTime = 0;
			float PrecentCalc = 0;
			float PrecentCalc_ammo;
			float PrecentCalc_r;
			float PrecentCalc_e;
			float F_health;
			float F_Ammo;
			float F_R;
			float F_E;
			F_health = health;
			F_Ammo = CannonAmount;
			F_R = RocketAmount;
			F_E = laserCharge;
			//GUI
			text2 = MissionController.Active_Jet + "\n" +
				MissionController.Active_Bomber + "\n" +
				MissionController.Active_Ship + "\n" +
				MissionController.Active_Tat + "\n" +
				"\n\n\n" + this.fps.ToString("F1");
// =========== GUI COL 2 ========================//
			PrecentCalc = (F_health / MissionController.PlayerMaxHealth);
			health_precent = PrecentCalc;
			PrecentCalc_ammo = F_Ammo / MissionController.gun_storage;
			PrecentCalc_r = F_R / MissionController.rocket_storage;
			PrecentCalc_e = F_E / MissionController.electric_storage;
			
			text = "" + health + "\n" +
				CannonAmount + "\n" +
				RocketAmount + "\n" +
				laserCharge + "\n";
		}
	}
	public virtual string GetPrecentChar(float input)
	{
		// Maps a 0–1 fraction to bars: (0.1, 0.2] gives two, and each further tenth adds one, up
		// to ten for (0.9, 1]. Example: 0.45 gives five. Values of 0.1 or less, or above 1, return
		// null.
		string returnString = null;
		if (input > 0.1F && input <= 0.2F)
		{
			returnString = " ||";
		}
		if (input > 0.2F && input <= 0.3F)
		{
			returnString = " |||";
		}
		if (input > 0.3F && input <= 0.4F)
		{
			returnString = " ||||";
		}
		if (input > 0.4F && input <= 0.5F)
		{
			returnString = " |||||";
		}
		if (input > 0.5F && input <= 0.6F)
		{
			returnString = " ||||||";
		}
		if (input > 0.6F && input <= 0.7F)
		{
			returnString = " |||||||";
		}
		if (input > 0.7F && input <= 0.8F)
		{
			returnString = " ||||||||";
		}
		if (input > 0.8F && input <= 0.9F)
		{
			returnString = " |||||||||";
		}
		if (input > 0.9F && input <= 1F)
		{
			returnString = " ||||||||||";
		}
		return returnString;
	}
	public virtual void NewGUIPlanes()
	{
		// shipDistanceFromCenter only refreshes every 801 frames, so this warning can lag by that
		// much. It overwrites InfoMessage every frame while active.
		if (shipDistanceFromCenter > 9500)
		{
			MissionController.InfoMessage = "TURN BACK ,YOU LEFT THE OPERATION AREA";
		}
		//Only related to this script
		StringGeneratorForText();
		TextMesh1.gameObject.GetComponent<TextMesh>().text = text;
		TextMesh2.gameObject.GetComponent<TextMesh>().text = text2;
		TextMesh3.gameObject.GetComponent<TextMesh>().text = MissionController.InfoMessage;
		TextMesh4.gameObject.GetComponent<TextMesh>().text = MissionController.MissionObjective;
	}
	public virtual void RocketTargetIndicator()
	{
		if (RocketTarget != null)
		{
			if (!RocketTargetIndicatorObject.active)
			{
				RocketTargetIndicatorObject.SetActive(true);
			}
			// Puts the indicator on the target and turns it to face the drone.
			RocketTargetIndicatorObject.transform.position = RocketTarget.transform.position;
			RocketTargetIndicatorObject.transform.LookAt(transform.position);
		}
		else if (RocketTargetIndicatorObject.active)
		{
			RocketTargetIndicatorObject.SetActive(false);
		}
	}
	public virtual void RocketLauncherBIG()
	{
		if(MissionController.PlayerDroneType == 2)
		{
			float Temp_missleReload = MissionController.MissileReloadTime;
			// The timer stops at 4 × reload + 10, so a volley is ready as soon as all conditions
			// hold. Example: a reload of 60 needs 241 frames. A volley costs 5 rockets but needs
			// at least 6, and it fires only at ships while the crosshair is locked.
			if (RocketTimerBIG < (Temp_missleReload * 4) + 10)
			{
				RocketTimerBIG ++;
			}
			if (RocketTimerBIG > Temp_missleReload * 4 && RocketAmount > 5 && CrossSCaleLerp_target > (crossS * 2) && RocketTarget != null && RocketTarget.gameObject.tag == "ship")
			{
				RocketAmount -= 5;
				GameObject localObjectBIG = (GameObject)GameObject.Instantiate(Rocket_ObjectBIG, RocketStart.transform.position, RocketStart.transform.rotation);
				localObjectBIG.SetActive(true);
				localObjectBIG.GetComponent<Rocket>().MissleTarget = RocketTarget;
				localObjectBIG.GetComponent<Rocket>().PlayerRocket = false;
				// Keeps the new rocket's collider from hitting the drone's own collider.
				Physics.IgnoreCollision(localObjectBIG.GetComponent<Collider>(), GetComponent<Collider>());
				audio.PlayOneShot(Sounds_Rocket1, 0.4F);
				RocketTimerBIG = 0;
			}
		}
	}
	public virtual void RocketLauncher()
	{
		// A pool bigger than storage raises MissionController.rocket_storage to match, instead of
		// clamping the pool.
		if (RocketAmount > MissionController.rocket_storage)
		{
			MissionController.rocket_storage = RocketAmount;
		}
		float Temp_missleReload = MissionController.MissileReloadTime;
		if (RocketTimer < (Temp_missleReload + 10))
		{
			RocketTimer += 1;
		}
		// One rocket per reload. It needs a lock above 2× base crosshair scale, and RocketTarget
		// may be left over from an earlier hit.
		if (RocketTimer > Temp_missleReload && RocketAmount > 0 && CrossSCaleLerp_target > (crossS * 2) && RocketTarget != null)
		{
			RocketAmount -= 1;
			GameObject localObject = (GameObject)GameObject.Instantiate(Rocket_Object, RocketStart.transform.position, RocketStart.transform.rotation);
			localObject.SetActive(true);
			localObject.GetComponent<Rocket>().MissleTarget = RocketTarget;
			localObject.GetComponent<Rocket>().PlayerRocket = false;
			Physics.IgnoreCollision(localObject.GetComponent<Collider>(), GetComponent<Collider>());
			audio.PlayOneShot(Sounds_Rocket1, 0.4F);
			RocketTimer = 0;
		}
	}
	public virtual void Cannon_Overcharge()
	{
		if (MissionController.CannonBoost_time > 0)
		{
			// While the boost lasts, every frame holds cannon ammo at 65% of storage (200 gives
			// 130) and the reload at 5. The message shows the remaining time divided by 60 as
			// seconds.
			MissionController.CannonBoost_time--;
			float TempDisplayTimer = MissionController.CannonBoost_time / 60;
			CannonAmount = (int)(MissionController.gun_storage * 0.65F);
			MissionController.CannonReloadTime = 5;
			MissionController.MissionObjective = "CANNON OVERCHARGE ACTIVE\n" + TempDisplayTimer.ToString("F0") + " SEC";
			if(MissionController.CannonBoost_time == 1)
			{
				MissionController.MissionObjective = "CANNON OVERCHARGE DISABLED";
			}
		}
		else
		{
			// Puts back the reload time saved in Start once the boost has ended.
			if (MissionController.CannonReloadTime != intital_MC_CannonReloadTime)
			{
				MissionController.CannonReloadTime = intital_MC_CannonReloadTime;
			}
		}
	}
	public virtual void Canon()
	{
		if (CannonAmount > MissionController.gun_storage)
		{
			CannonAmount = MissionController.gun_storage;
		}
		if (RocketTarget != null)
		{
			FirePosition2.transform.LookAt(RocketTarget.transform.position);
			FirePosition1.transform.LookAt(RocketTarget.transform.position);
		}
		// Each locked frame reopens a 45-frame window. ShootTimer only advances inside it and is
		// not reset when it closes.
		if (CrossSCaleLerp_target > (crossS * 1.1F))
		{
			canonetimer = 45;
		}
		if (canonetimer > 0)
		{
			canonetimer -= 1;
			ShootTimer += 1;
			if (RocketTarget != null && CrossSCaleLerp_target > (crossS * 1.1F))
			{
				FirePosition2.transform.LookAt(RocketTarget.transform.position);
				FirePosition1.transform.LookAt(RocketTarget.transform.position);
				// Within the window, barrel 1 fires when ShootTimer equals the reload time and
				// barrel 2 when it exceeds twice that, then the timer restarts. Example: a reload
				// of 10 fires at 10 and 21, so two bullets every 21 frames.
				if ((ShootTimer == MissionController.CannonReloadTime) && CannonAmount > 0)
				{
					GameObject localObject = (GameObject)GameObject.Instantiate(Bullet, FirePosition1.transform.position, FirePosition1.transform.rotation);
					localObject.SetActive(true);
					Physics.IgnoreCollision(localObject.GetComponent<Collider>(), GetComponent<Collider>());
					audio.PlayOneShot(Sounds_FR1, 0.7F);
					CannonAmount--;
				}
				if ((ShootTimer > (MissionController.CannonReloadTime * 2)) && CannonAmount > 0)
				{
					GameObject localObject = (GameObject)GameObject.Instantiate(Bullet, FirePosition2.transform.position, FirePosition2.transform.rotation);
					localObject.SetActive(true);
					Physics.IgnoreCollision(localObject.GetComponent<Collider>(), GetComponent<Collider>());
					CannonAmount--;
					audio.PlayOneShot(Sounds_FR1, 0.7F);
					ShootTimer = 0;
				}
			}
			else
			{
				// Without a lock, both barrels aim at the align point, which PRay keeps at the
				// last hit distance.
				FirePosition2.transform.LookAt(firealignposition.transform.position);
				FirePosition1.transform.LookAt(firealignposition.transform.position);
			}
		}
	}
	public virtual void OnCollisionStay(Collision collisionInfo)
	{
		// After more than 20 stay callbacks, the drone snaps back to the last saved position.
		// LastgoodPositio and the 801-frame housekeeping also reset this counter.
		collosionAvodience++;
		if (collosionAvodience > 20)
		{
			transform.position = Lastgoodpos;
			collosionAvodience = 0;
		}
	}
	public virtual void LastgoodPositio()
	{
		last_good_timer++;
		// Saves the position every 201 frames wherever the drone is, including while it is in
		// contact with something.
		if (last_good_timer > 200)
		{
			last_good_timer = 0;
			collosionAvodience = 0;
			Lastgoodpos = transform.position;
		}
	}
	public virtual void PRay()
	{
		LastgoodPositio();
		// The scale is applied before the lerp, so it shows last frame's value.
		CrossToScale.transform.localScale = new Vector3(CrossSCaleLerp, CrossSCaleLerp, CrossSCaleLerp);
		CrossSCaleLerp = Mathf.Lerp(CrossSCaleLerp, CrossSCaleLerp_target, Time.deltaTime * 3);
		var hit = new RaycastHit();
		// Reach grows with radarRange. A miss sets TargetDistance to 100 and the crosshair back to
		// base, but leaves RocketTarget set; CrossD only drops it beyond 1000 units.
		if (Physics.Raycast(RaycastPos.transform.position, RaycastPos.transform.forward, out hit, 1200 + radarRange))
		{
			TargetDistance = hit.distance;
			// Drops within 250 units are flagged as collected. Level geometry within 120 units
			// gets a backward force.
			if ((hit.collider.gameObject.tag == "drop") && hit.distance < 250)
			{
				SecureinRange = false;
				hit.collider.gameObject.GetComponent<drop>().Collected = true;
			}
			if (hit.collider.gameObject.tag == "levelComponent" && hit.distance < 120)
			{
				rigidbody.AddRelativeForce(0, 0, -400);
				SecureinRange = false;
			}
			// HUD Secure
			if (hit.collider.gameObject.tag == "secure" || hit.collider.gameObject.tag == "secure_outstand")
			{
				// Secure objects within 800 units set SecureinRange, and SpeedAjustHeadTilt then
				// cuts the throttle to 0.
				if (hit.distance < 800)
				{
					SecureinRange = true;
				}
				enemyInray = false;
			}
			else
			{
				SecureinRange = false;
			}
			// Enemies, including enemy missiles, become the laser, rocket and current target, and
			// the crosshair goes to 2.5× base. Under 160 units the drone brakes.
			if (hit.collider.gameObject.tag == "jet" || hit.collider.gameObject.tag == "bomber" || hit.collider.gameObject.tag == "enemymissile" || hit.collider.gameObject.tag == "ship")
			{
				enemyInray = true;
				LaserTarget = hit.collider.gameObject;
				Vector3 tempAlignPos = firealignposition.transform.localPosition;
				tempAlignPos.z = TargetDistance;
				firealignposition.transform.localPosition = tempAlignPos;
				CrossSCaleLerp_target = (crossS * 2.5F);
				RocketTarget = hit.collider.gameObject;
				CurrentTarget = hit.collider.gameObject;
				if (hit.distance < 160)
				{
					rigidbody.AddRelativeForce(0, 0, -300);
				}
				if (hit.collider.gameObject.tag != "enemymissile")
				{
					missleTimer++;
					missleTarget = CurrentTarget;
				}
			}
			else
			{
				LaserTarget = null;
				enemyInray = false;
			}
		}
		else
		{
			TargetDistance = 100;
			CrossSCaleLerp_target = crossS;
			SecureinRange = false;
			enemyInray = false;
			missleTimer = 0;
		}
	}
	public virtual void PRay_error()
	{
		var hit = new RaycastHit();
		// Pitches the probe ray 45° down each frame.
		Vector3 tempEuler = ErrorRayStart.transform.eulerAngles;
		tempEuler.x = 45;
		ErrorRayStart.transform.eulerAngles = tempEuler;
		if (Physics.Raycast(ErrorRayStart.transform.position, ErrorRayStart.transform.forward, out hit, 1000))
		{
			// Anything not tagged secure within 200 units along that ray pushes the drone up and
			// forward and lowers the throttle by 1, down to 15.
			if (hit.collider.gameObject.tag != "secure" && hit.distance < 200)
			{
				rigidbody.AddForce(0, 95, 0);
				rigidbody.AddRelativeForce(0, 0, 30);
				if (throotle > 15)
				{
					throotle -= 1;
				}
			}
		}
	}
	public virtual void REscueCorutune_Exec()
	{
		if (REscueCorutune)
		{
			// Eases height toward 180 at 3 × deltaTime per frame and stops once it reaches 150.
			// Example at 60 fps: from 100 to 104. Engine forces stay off meanwhile.
			if (transform.position.y < 150)
			{
				float Lerpout;
				Lerpout = Mathf.Lerp(transform.position.y, 180, Time.deltaTime * 3);
				Vector3 tempVector3 = transform.position;
				tempVector3.y = Lerpout;
				transform.position = tempVector3;
			}
			else
			{
				REscueCorutune = false;
			}
		}
	}
	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "levelComponent" || collision.gameObject.tag == "secure")
		{
			print("on Collosion Whit Level Object");
			// The int Random.Range excludes the upper bound, so each contact costs 800 to 1199
			// health. health_system counts a loss once health falls below zero.
			health -= UnityEngine.Random.Range(800, 1200);
		}
	}
	public virtual void FPS()
	{
		timeleft -= Time.deltaTime;
		// Adds up instantaneous rates, adjusted for timeScale, and publishes their mean every
		// updateInterval seconds. Example: 30 frames at 60 fps give 60.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		if (timeleft <= 0.0)
		{
			this.fps = accum / frames;
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}
	public virtual void FPSStatistic()
	{
		FPS();
		sampleintervall++;
		// Adds fps to a running average every 151 frames. After 26 samples it saves the average to
		// PlayerPrefs and starts over.
		if (sampleintervall > 150)
		{
			sampleintervall = 0;
			sampleCount++;
			fpsaccum += this.fps;
			avergaeFps = fpsaccum / sampleCount;
			if (sampleCount > 25)
			{
				PlayerPrefs.SetFloat("FPSStatistic", avergaeFps);
				sampleCount = 0;
				fpsaccum = 0;
			}
		}
	}
	/* NOT USED */
	public virtual void GyroNonVRControll()
	{
		Vector3 dir = Vector3.zero;
		// we assume that device is held parallel to the ground
		// and Home button is in the right hand
		dir.x = -Input.acceleration.y;
		dir.z = Input.acceleration.x;
		// Caps the tilt vector at length 1, so movement never exceeds speed units per second.
		if (dir.sqrMagnitude > 1)
		{
			dir.Normalize();
		}
		// Make it move 10 meters per second instead of 10 meters per frame...
		dir *= Time.deltaTime;
		// Move object
		transform.Translate(dir * speed);
	}
}

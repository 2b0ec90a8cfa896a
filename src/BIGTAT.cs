/*
 * Runs a base station that resupplies and repairs the player when close and, once armed, turns a
 * laser mount toward the player's rocket target and strikes it for heavy damage. Update checks the
 * player's distance every 46 frames, refills stores and arms the shared static laser flag.
 * DistantLaser runs every frame, aims while the flag is set and fires once its counter passes 80.
 * MakeDamage clears the flag, so each arming gives one shot.
 */
using UnityEngine;


[System.Serializable]
public class BIGTAT :  MonoBehaviour 
{
	
	public GameObject PlayerObject;
	
	public float PlayerDistance;
	
	public int updatetimer;
	
	public int TatFunction;
	
	public int Laser_Reloadtime;
	
	public GameObject ReadyIndicator;
	
	public GameObject respawnObject;
	
	public float Laser_TargetDistance;
	
	public int Laser_Damage;
	
	public int Laser_Recharge_Timer;
	
	public GameObject Laser_RayObject;
	
	public GameObject Laser_ClearViewOnTarget;
	
	public GameObject Laser_MainObject;
	
	public GameObject Laser_CurrentTarget;
	
	public int Laser_ChargeTimer;
	
	/// <summary>
	/// Static, so every station instance and its ready indicator share one arming state.
	/// </summary>
	[System.NonSerialized]
	public static bool LaserACtiveByFlyIn;
	
	public int LaserActivateTimer;
	
	private int LaserDamage;
	
	
	public virtual void Start()
	{
		if (EnviromentSetup.BigTatisinCenter)
		{
			transform.position = respawnObject.transform.position;
		}
		ReadyIndicator.SetActive(false);
		// The tech level picks the shot damage; values outside 0 to 3 leave LaserDamage at 0.
		TatFunction = MissionController.tech_tat;
		if (TatFunction == 0)
		{
			LaserDamage = 15000;
		}
		if (TatFunction == 1)
		{
			LaserDamage = 20000;
		}
		if (TatFunction == 2)
		{
			LaserDamage = 45000;
		}
		if (TatFunction == 3)
		{
			LaserDamage = 85000;
		}
	}
	
	public virtual void Update()
	{
		if (LaserACtiveByFlyIn)
		{
			ReadyIndicator.SetActive(true);
		}
		else
		{
			ReadyIndicator.SetActive(false);
		}
		updatetimer++;
		DistantLaser();
		// The counter must exceed 45, so the distance check runs once every 46 frames.
		if (updatetimer > 45)
		{
			PlayerDistance = Vector3.Distance(transform.position, PlayerObject.transform.position);
			updatetimer = 0;
			if (!(PlayerDistance >= 1400))
			{
				// A level 0 station resupplies but never arms the laser.
				if (TatFunction > 0)
				{
					LaserACtiveByFlyIn = true;
				}
				// Each top-up adds a fixed amount whenever the store is below its limit, so it can
				// overshoot: cannon at storage minus 10 ends 35 above it.
				if (Player.CannonAmount < MissionController.gun_storage)
				{
					Player.CannonAmount += 45;
				}
				if (Player.RocketAmount < MissionController.rocket_storage)
				{
					Player.RocketAmount += 15;
				}
				if (Player.laserCharge < MissionController.electric_storage)
				{
					Player.laserCharge += 15;
				}
				if (Player.health < MissionController.PlayerMaxHealth)
				{
					Player.health += 700;
				}
				MissionController.RadarEnabled = true;
				if (MissionController.RadarTimer < 600)
				{
					MissionController.RadarTimer += 1500;
				}
				// Integer division: a RadarTimer of 2100 gives 35, which F1 shows as 35.0.
				int radarSeconds = MissionController.RadarTimer / 60;
				MissionController.InfoMessage = "| RESUPPLY AND REPAIRING |\n[HEALTH " + Player.health + "]\n[CANNON " + Player.CannonAmount + " ]\n[MISSILE " + Player.RocketAmount + "]\n[LASER CHARGE " + Player.laserCharge + "]\n[RADAR CHARGE " + radarSeconds.ToString("F1") + " SEC]";
			}
		}
	}
	
	public virtual void DistantLaser()
	{
		// The mount follows the station every frame, so aiming always starts from the station's
		// current position.
		Laser_MainObject.transform.position = transform.position;
		int turnSpeed = 6;
		Laser_CurrentTarget = Player.RocketTarget;
		if (Laser_CurrentTarget != null && LaserACtiveByFlyIn)
		{
			Laser_RayObject.SetActive(true);
		}
		if (LaserACtiveByFlyIn)
		{
			if (Laser_CurrentTarget != null)
			{
				// The counter grows only while a target exists and is not reset when the target is
				// lost, so the delay carries over to the next target.
				LaserActivateTimer++;
				Laser_TargetDistance = Vector3.Distance(Laser_MainObject.transform.position, Laser_CurrentTarget.transform.position);
				Quaternion targetRotation = Quaternion.LookRotation(Laser_CurrentTarget.transform.position - Laser_MainObject.transform.position);
				// The Slerp factor is 6 times the frame time, about 0.1 of the remaining turn per
				// frame at 60 frames per second.
				Laser_MainObject.transform.rotation = Quaternion.Slerp(Laser_MainObject.transform.rotation, targetRotation, turnSpeed * Time.deltaTime);
			}
			// The 81st counted frame fires, and the ray stays hidden until the next arming.
			if (Laser_CurrentTarget != null && LaserActivateTimer > 80)
			{
				Laser_Recharge_Timer = 0;
				MakeDamage(Laser_CurrentTarget);
				LaserActivateTimer = 0;
				if (Laser_RayObject.active)
				{
					Laser_RayObject.SetActive(false);
				}
			}
		}
		else
		{
			if (Laser_RayObject.active)
			{
				Laser_RayObject.SetActive(false);
			}
		}
	}
	
	public virtual void MakeDamage(GameObject enemy)
	{
		// The flag is cleared first, so a target with any other tag still uses up the shot.
		LaserACtiveByFlyIn = false;
		if (enemy.gameObject.tag == "jet")
		{
			// The message shows the target's health before this shot is subtracted.
			MissionController.MissionObjective = "| PXS-3 GIANT LASER BEAM ACTIVATED |\n| -" + LaserDamage + " / " + enemy.GetComponent<jet>().health + " |";
			Player.tat_laser_execution = true;
			enemy.GetComponent<jet>().health = enemy.GetComponent<jet>().health - LaserDamage;
		}
		if (enemy.gameObject.tag == "bomber")
		{
			MissionController.MissionObjective = "| PXS-3 GIANT LASER BEAM ACTIVATED |\n| -" + LaserDamage + " / " + enemy.GetComponent<bomber>().health + " |";
			Player.tat_laser_execution = true;
			enemy.GetComponent<bomber>().health = enemy.GetComponent<bomber>().health - LaserDamage;
		}
		if (enemy.gameObject.tag == "ship")
		{
			MissionController.MissionObjective = "| PXS-3 GIANT LASER BEAM ACTIVATED |\n| -" + LaserDamage + " [" + enemy.GetComponent<heavyship>().health + "sp]";
			enemy.GetComponent<heavyship>().health = enemy.GetComponent<heavyship>().health - LaserDamage;
			Player.tat_laser_execution = true;
		}
	}
}

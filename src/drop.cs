/*
 * Start rolls one of eleven pickup types and sets the matching indicator symbol. Update watches
 * the player's distance, shows or hides the pickup and its indicator, and after collection applies
 * the type's effect to Player or MissionController state before destroying itself. Collected
 * latches once the player comes close, so the effect follows even if the player moves away.
 */
using UnityEngine;

[System.Serializable]
public class drop : MonoBehaviour
{
	public int Type;

	public float Amount;

	public Material[] IndicatorObject_symbol_source;

	public bool Collected;

	public GameObject PlayerObject;

	public bool RadarActive;

	public GameObject IndicatorObject;

	public GameObject IndicatorObject_symbol;

	public int DropCollectTimer;

	public AudioClip CollectAudio;

	public bool type9Executed;

	public int updatetimer;

	public virtual void Start()
	{
		// Starting above 50 makes the first distance check run on the first Update.
		updatetimer = 200;
		Type = UnityEngine.Random.Range(0, 11);
		DropCollectTimer = 0;
		type9Executed = false;
		// Type 9 is rerolled to 0 through 4 when EnviromentPresent exceeds 7, so those
		// environments never offer it.
		if (Type == 9 && EnviromentSetup.EnviromentPresent > 7)
		{
			Type = UnityEngine.Random.Range(0, 5);
		}
		if (Type == 0)
		{
			IndicatorObject_symbol.renderer.material = IndicatorObject_symbol_source[0];
		}
		if (Type == 1)
		{
			IndicatorObject_symbol.renderer.material = IndicatorObject_symbol_source[1];
		}
		if (Type == 2)
		{
			IndicatorObject_symbol.renderer.material = IndicatorObject_symbol_source[2];
		}
		if (Type == 3)
		{
			IndicatorObject_symbol.renderer.material = IndicatorObject_symbol_source[3];
		}
		if (Type == 4)
		{
			IndicatorObject_symbol.renderer.material = IndicatorObject_symbol_source[4];
		}
		if (Type == 5)
		{
			IndicatorObject_symbol.renderer.material = IndicatorObject_symbol_source[5];
		}
		// Types 6 to 10 map to entries 8, 9, 7, 10 and 11, so the symbol array needs at least 12
		// materials.
		if (Type == 6)
		{
			IndicatorObject_symbol.renderer.material = IndicatorObject_symbol_source[8];
		}
		if (Type == 7)
		{
			IndicatorObject_symbol.renderer.material = IndicatorObject_symbol_source[9];
		}
		if (Type == 8)
		{
			IndicatorObject_symbol.renderer.material = IndicatorObject_symbol_source[7];
		}
		if (Type == 9)
		{
			IndicatorObject_symbol.renderer.material = IndicatorObject_symbol_source[10];
		}
		if (Type == 10)
		{
			IndicatorObject_symbol.renderer.material = IndicatorObject_symbol_source[11];
		}
		Collected = false;
	}

	public virtual void Update()
	{
		updatetimer++;
		if (RadarActive)
		{
			IndicatorObject.transform.LookAt(PlayerObject.transform.position);
		}
		// Distance is checked every 51 frames; under 220 units collects, and under 1600 shows the
		// pickup and its indicator.
		if (updatetimer > 50)
		{
			var distance = Vector3.Distance(transform.position, PlayerObject.transform.position);
			if (!(distance >= 220))
			{
				Collected = true;
			}
			updatetimer = 0;
			if (!(distance >= 1600))
			{
				RadarActive = true;
				renderer.enabled = true;
				if (!IndicatorObject.active)
				{
					IndicatorObject.SetActive(true);
				}
			}
			else
			{
				RadarActive = false;
				renderer.enabled = false;
				if (IndicatorObject.active)
				{
					IndicatorObject.SetActive(false);
				}
			}
		}
		if (Collected)
		{
			DropCollectTimer++;
		}
		// The effect applies 101 frames after collection, and the pickup sound is flagged first
		// for every type.
		if (Collected && DropCollectTimer > 100)
		{
			Player.PlaySound_GetItem = true;
			if (Type == 0)
			{
				// Health is restored to MissionController.Player_health rather than raised by a
				// fixed amount.
				Player.health = MissionController.Player_health;
				MissionController.MissionObjective = "HEALTH LEVEL RECOVERED";
				Destroy(gameObject);
			}
			if (Type == 1)
			{
				// Integer ranges exclude the upper bound, e.g. 10 to 199 rounds here; each ammo
				// total is capped at its storage limit after adding.
				Amount = UnityEngine.Random.Range(10, 200);
				Player.CannonAmount = (int) (Player.CannonAmount + Amount);
				MissionController.MissionObjective = "+ " + Amount + " CANNON BULLET ADDED";
				if (Player.CannonAmount > MissionController.gun_storage)
				{
					Player.CannonAmount = MissionController.gun_storage;
				}
				Destroy(gameObject);
			}
			if (Type == 2)
			{
				Amount = UnityEngine.Random.Range(5, 100);
				Player.RocketAmount = (int) (Player.RocketAmount + Amount);
				MissionController.InfoMessage = "+ " + Amount + " MISSILE ADDED";
				if (Player.RocketAmount > MissionController.rocket_storage)
				{
					Player.RocketAmount = MissionController.rocket_storage;
				}
				Destroy(gameObject);
			}
			if (Type == 3)
			{
				Amount = UnityEngine.Random.Range(10, 100);
				Player.laserCharge = (int) (Player.laserCharge + Amount);
				MissionController.MissionObjective = "+ " + Amount + " LASER CHARGE ADDED";
				if (Player.laserCharge > MissionController.electric_storage)
				{
					Player.laserCharge = MissionController.electric_storage;
				}
				Destroy(gameObject);
			}
			if (Type == 4)
			{
				MissionController.RadarEnabled = true;
				Amount = UnityEngine.Random.Range(10, 120);
				// Each unit adds 50 to RadarTimer, and the message divides the total by 60 in
				// whole numbers, e.g. Amount 60 from zero adds 3000 and shows 50 SEC.
				MissionController.RadarTimer = (int) (MissionController.RadarTimer + Amount * 50);
				MissionController.MissionObjective = " DISTANCE RADAR ACTIVATED FOR " + (MissionController.RadarTimer / 60) + " SEC";
				Destroy(gameObject);
			}
			if (Type == 5)
			{
				// This is a float range, e.g. Difficulty 2 gives 0.11 to 0.79, added both to
				// PlayerPrefs and to the mission total.
				Amount = UnityEngine.Random.Range(0.11f, 0.39f + MissionController.Difficulty * 0.2f);
				float player_upgradepoints;
				player_upgradepoints = PlayerPrefs.GetFloat("upgradepoints");
				player_upgradepoints = player_upgradepoints + Amount;
				PlayerPrefs.SetFloat("upgradepoints", player_upgradepoints);
				MissionController.CollectedUpgradePoints = MissionController.CollectedUpgradePoints + Amount;
				MissionController.MissionObjective = " UPGRADE POINTS ADDED " + Amount.ToString("F2") + " [TOTAL " + player_upgradepoints.ToString("F2") + " ]";
				Destroy(gameObject);
			}
			if (Type == 6)
			{
				Amount = UnityEngine.Random.Range(15, 120);
				// Duration is Amount*60, e.g. 30 gives 1800, shown as 30 SEC; a later booster
				// replaces the earlier timer and multiplier instead of adding to them.
				MissionController.DropItemDamageBooster_timer = Amount * 60;
				MissionController.DropItemDamageMultipiler = 2;
				MissionController.MissionObjective = "2X DAMAGE BOOSTER ACTIVE  " + (MissionController.DropItemDamageBooster_timer / 60).ToString("F0") + " SEC";
				Destroy(gameObject);
			}
			if (Type == 7)
			{
				Amount = UnityEngine.Random.Range(15, 120);
				MissionController.DropItemDamageBooster_timer = Amount * 60;
				MissionController.DropItemDamageMultipiler = 4;
				MissionController.MissionObjective = "4X DAMAGE BOOSTER ACTIVE  " + (MissionController.DropItemDamageBooster_timer / 60).ToString("F0") + " SEC";
				Destroy(gameObject);
			}
			if (Type == 8)
			{
				BIGTAT.LaserACtiveByFlyIn = true;
				MissionController.MissionObjective = "|IMPERIUS CANNON ACTIVE |";
				Player.speechexec = 3;
				Destroy(gameObject);
			}
			if (Type == 9 && !type9Executed)
			{
				MissionController.PowerPlant_Repair = true;
				MissionController.MissionObjective = "POWER PLANTS ARE REPAIRED";
				Destroy(gameObject);
			}
			if (Type == 10)
			{
				MissionController.CannonBoost = true;
				// Cannon boost time stacks, adding 17 to 69 times 60 to what remains.
				MissionController.CannonBoost_time = MissionController.CannonBoost_time + UnityEngine.Random.Range(17, 70) * 60;
				Destroy(gameObject);
			}
			if (Type > 10)
			{
				Destroy(gameObject);
			}
		}
	}
}

/*
 * Runs an enemy bomber on physics steps. It flies toward random waypoints and climbs when a
 * forward ray finds an obstacle. It fires missiles at the nearest "secure" object and, once hurt
 * or above Difficulty 1, at the player. Calculations runs first because it refreshes the distances
 * that IndicatorREd and FightSystem read. Below zero health it updates MissionController counters,
 * leaves an explosion and a drop, adds persisted rank and upgrade points, and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class bomber : MonoBehaviour
{
	public int health;

	public GameObject Player_Object;

	public Vector3 NewPosition;

	public int RandomPeriod;

	public int speed;

	public int timer;

	public GameObject Indicator_red;

	public GameObject drop;

	public int BaseHealth;

	public int initial_health;

	public bool obstances;

	public int Timeer;

	public float RedScale;

	public bool InRadarRange;

	public int ScanTimer;

	public GameObject closest_tat;

	public GameObject BomberMisslie;

	public GameObject Missle_root;

	public bool Attack_mode;

	public int Launch_timer;

	public float distance;

	public float playerdistance;

	public float TargetPosition_Distance;

	public GameObject Pray_Object;

	public GameObject EXplosion_Root;

	public virtual void Start()
	{
		// Raycasting starts once Timeer passes 10; it is never reset, so the ray then runs every
		// step.
		Timeer = UnityEngine.Random.Range(1, 20);
		// Integer range with the upper bound excluded, e.g. BaseHealth 1000, Difficulty 2 and
		// Level 1 give 2000 to 5299.
		health = UnityEngine.Random.Range(MissionController.Difficulty * BaseHealth, BaseHealth + MissionController.Difficulty * MissionController.Difficulty * BaseHealth + EnviromentSetup.Level * 300);
		initial_health = health;
		RandomPeriod = UnityEngine.Random.Range(8, 25);
		speed = UnityEngine.Random.Range(80, 95 + EnviromentSetup.Level * 2);
		// The first waypoint lies in a smaller, lower box than the ones Movment picks later.
		NewPosition = new Vector3(UnityEngine.Random.Range(-2500, 2500), UnityEngine.Random.Range(200, 500), UnityEngine.Random.Range(-2500, 2500));
	}

	public virtual void FixedUpdate()
	{
		Timeer++;
		if (Timeer > 10)
		{
			PRayCollission_error();
		}
		Calculations();
		Movment();
		HealthMonitor();
		AttackTaT();
		IndicatorREd();
		if (health != initial_health || MissionController.Difficulty > 1)
		{
			FightSystem();
		}
	}

	public virtual void IndicatorREd()
	{
		// Scale is 1 percent of player distance, e.g. 2000 units gives 20; the distance refreshes
		// once per 13-step cycle.
		RedScale = playerdistance * 0.01f;
		if (!MissionController.RadarEnabled && !InRadarRange && Indicator_red.active)
		{
			Indicator_red.SetActive(false);
		}
		if (MissionController.RadarEnabled || InRadarRange)
		{
			if (!Indicator_red.active)
			{
				Indicator_red.SetActive(true);
			}
		}
		if (MissionController.RadarEnabled || InRadarRange)
		{
			Indicator_red.transform.localScale = new Vector3(RedScale, RedScale, RedScale);
			Indicator_red.transform.LookAt(Player_Object.transform.position);
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "levelComponent")
		{
			// Touching level geometry snaps the bomber to height 800, keeping x and z.
			transform.position = new Vector3(transform.position.x, 800, transform.position.z);
		}
	}

	public virtual void AttackTaT()
	{
		ScanTimer++;
		// Scans run every (1000 - Difficulty*120) + 1 steps, e.g. 761 at Difficulty 2, and launch
		// only if the closest target is under 850 + Difficulty*200 units away.
		if (ScanTimer > 1000 - MissionController.Difficulty * 120)
		{
			ScanTimer = 0;
			closest_tat = GetClosestObject("secure");
			if (closest_tat != null)
			{
				var distance_to_target = Vector3.Distance(closest_tat.transform.position, transform.position);
				if (!(distance_to_target >= 850 + MissionController.Difficulty * 200))
				{
					var Obj = (GameObject) GameObject.Instantiate(BomberMisslie, transform.position, transform.rotation);
					Obj.GetComponent<Rocket>().MissleTarget = closest_tat;
					Obj.GetComponent<Rocket>().BomberRocket = true;
					Obj.SetActive(true);
					// The missile ignores the bomber's own collider so it does not burst on
					// release.
					Physics.IgnoreCollision(Obj.GetComponent<Collider>(), GetComponent<Collider>());
				}
			}
		}
	}

	public virtual GameObject GetClosestObject(string tag)
	{
		var objects = GameObject.FindGameObjectsWithTag(tag);
		if (objects.Length > 0)
		{
			GameObject closest = null;
			var objects_length = objects.Length;
			for (var cnt = 0; cnt < objects_length; cnt++)
			{
				if (!closest)
				{
					closest = objects[cnt];
				}
				// The test is less-or-equal, so on equal distances the later array entry wins.
				if (!(Vector3.Distance(transform.position, objects[cnt].transform.position) > Vector3.Distance(transform.position, closest.transform.position)))
				{
					closest = objects[cnt];
				}
			}
			return closest;
		}
		else
		{
			return null;
		}
	}

	public virtual void HealthMonitor()
	{
		// Health of exactly zero does not count as destroyed.
		if (health < 0)
		{
			MissionController.InfoMessage = "TARGET DESTROYED";
			MissionController.kills++;
			MissionController.TotalEnemy--;
			MissionController.Active_Bomber--;
			Expolsion();
			// This is the component's own flag; it stops further FixedUpdate calls while Destroy
			// waits for the frame's end.
			enabled = false;
		}
	}

	public virtual void FightSystem()
	{
		if (!(playerdistance >= 750 + MissionController.Difficulty * 200))
		{
			Attack_mode = true;
			Launch_timer++;
			// Fires every (2500 - Difficulty*500) + 1 steps in range, e.g. 1501 at Difficulty 2;
			// from Difficulty 5 up the threshold is 0 or less, so a missile leaves every step.
			if (Launch_timer > 2500 - MissionController.Difficulty * 500)
			{
				Launch_timer = 0;
				var Obj = (GameObject) GameObject.Instantiate(Missle_root, transform.position, transform.rotation);
				Obj.GetComponent<Rocket>().MissleTarget = Player_Object;
				Obj.GetComponent<Rocket>().JetRocket = true;
				Obj.SetActive(true);
				Physics.IgnoreCollision(Obj.GetComponent<Collider>(), GetComponent<Collider>());
			}
		}
		else
		{
			Launch_timer = 0;
			Attack_mode = false;
		}
	}

	public virtual void Calculations()
	{
		timer++;
		// timer cycles 1 to 13 and then resets, so waypoint distance updates at 6 and player
		// distance and radar range at 11, once per 13 steps.
		if (timer == 6)
		{
			distance = (Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(NewPosition.x, NewPosition.z)));
		}
		if (timer == 11)
		{
			playerdistance = Vector3.Distance(transform.position, Player_Object.transform.position);
			if (!(playerdistance >= MissionController.PlayerRadarRange))
			{
				InRadarRange = true;
			}
			else
			{
				InRadarRange = false;
			}
		}
		if (timer > 12)
		{
			timer = 0;
		}
	}

	public virtual void Movment()
	{
		if (!obstances)
		{
			GetComponent<Rigidbody>().AddRelativeForce(0, 0, speed);
		}
		else
		{
			// An obstacle ahead switches thrust from forward to upward until the ray clears.
			GetComponent<Rigidbody>().AddRelativeForce(0, speed, 0);
		}
		TargetPosition_Distance = (Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(NewPosition.x, NewPosition.z)));
		// Within 250 horizontal units a new waypoint is picked; the slow Slerp turns toward it
		// over many steps.
		if (!(TargetPosition_Distance >= 250))
		{
			NewPosition = new Vector3(UnityEngine.Random.Range(-8000, 8000), UnityEngine.Random.Range(900, 1400), UnityEngine.Random.Range(-8000, 8000));
		}
		var LookAtRotation = Quaternion.LookRotation(new Vector3(NewPosition.x, NewPosition.y, NewPosition.z) - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, LookAtRotation, Time.deltaTime * 0.4f);
	}

	public virtual void PRayCollission_error()
	{
		var hit = new RaycastHit();
		if (Physics.Raycast(Pray_Object.transform.position, Pray_Object.transform.forward, out hit, 350))
		{
			obstances = true;
		}
		else
		{
			obstances = false;
		}
	}

	public virtual void Expolsion()
	{
		var Obj = (GameObject) GameObject.Instantiate(EXplosion_Root, transform.position, Quaternion.identity);
		Obj.SetActive(true);
		Obj.transform.localScale = new Vector3(3, 3, 3);
		// Kills here and kills in HealthMonitor are separate counters, both raised per kill.
		MissionController.Kills++;
		DropItem();
		AddRank();
		Destroy(gameObject);
	}

	public virtual void DropItem()
	{
		var random_num = UnityEngine.Random.Range(0, 1 + MissionController.Difficulty);
		if (random_num == random_num)
		{
			var Obj = (GameObject) GameObject.Instantiate(drop, transform.position, transform.rotation);
			Obj.SetActive(true);
		}
	}

	public virtual void AddRank()
	{
		float player_rank;
		float extraPoints;
		// PlayerPrefs keeps these across sessions; e.g. Difficulty 2 adds 0.035 rank and 0.12
		// upgrade points, with the mission's local stats raised by the same.
		player_rank = PlayerPrefs.GetFloat("rank");
		player_rank = player_rank + (0.015f + 0.01f * MissionController.Difficulty);
		PlayerPrefs.SetFloat("rank", player_rank);
		extraPoints = PlayerPrefs.GetFloat("upgradepoints");
		extraPoints = extraPoints + (0.06f * MissionController.Difficulty);
		PlayerPrefs.SetFloat("upgradepoints", extraPoints);
		MissionController.local_stat_rankgot = MissionController.local_stat_rankgot + (0.015f + 0.01f * MissionController.Difficulty);
		MissionController.local_stat_upgradegot = MissionController.local_stat_upgradegot + (0.06f * MissionController.Difficulty);
		MissionController.local_stat_totalkill = MissionController.local_stat_totalkill + 1;
	}
}

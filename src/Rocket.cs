/*
 * Flies a spawned missile forward each frame and steers it toward MissleTarget when one is set. On
 * contact it applies random damage chosen by the hit object's tag, then explodes and destroys
 * itself. Start fixes the speed, the booster damage multiplier and whether the warning indicator
 * shows. JetRocket and BomberRocket mark enemy-launched rockets, and JetRocket has its own
 * collision branch.
 */
using UnityEngine;

[System.Serializable]
public class Rocket : MonoBehaviour
{
	public GameObject MissleTarget;

	public int timer;

	public GameObject ExplodeObject;

	public bool BomberRocket;

	public bool JetRocket;

	public bool PlayerRocket;

	public float rocket_speed;

	public int Damage;

	public int DamageMultipiler;

	public GameObject Indicator;

	public bool indicator_enabled;

	public float playerDistance;

	public GameObject Player_object;

	public float SeppedTR;

	public virtual void Start()
	{
		// Speed grows with difficulty, e.g. rocket_speed 10 at Difficulty 2 gives 11 units per
		// frame; Update restores this value whenever the target is 5 or more units away.
		SeppedTR = rocket_speed + MissionController.Difficulty * 0.5f;
		if (JetRocket || BomberRocket)
		{
			gameObject.tag = "enemymissile";
		}
		if (MissionController.DropItemDamageBooster)
		{
			DamageMultipiler = MissionController.DropItemDamageMultipiler;
		}
		else
		{
			DamageMultipiler = 1;
		}
		if (BomberRocket || JetRocket)
		{
			playerDistance = Vector3.Distance(Player_object.transform.position, transform.position);
			// The indicator shows only for enemy rockets starting under 3500 units from the
			// player, and only if one is assigned, so Update never turns a null Indicator.
			if (!(playerDistance >= 3500))
			{
				if (Indicator != null)
				{
					indicator_enabled = true;
					Indicator.SetActive(true);
				}
			}
		}
		else
		{
			indicator_enabled = false;
		}
	}

	public virtual void Update()
	{
		if (indicator_enabled)
		{
			Indicator.transform.LookAt(Player_object.transform.position);
		}
		if (JetRocket)
		{
			MissionController.Warning = true;
		}
		// Movement and timer both run per frame, not scaled by deltaTime.
		transform.Translate(Vector3.forward * SeppedTR);
		timer++;
		if (MissleTarget != null)
		{
			// Within 5 units of the target the speed drops to half of rocket_speed, e.g. 10
			// becomes 5; the Slerp turn rate below scales with this speed.
			if (!(Vector3.Distance(MissleTarget.transform.position, transform.position) >= 5))
			{
				SeppedTR = rocket_speed / 2;
			}
			else
			{
				SeppedTR = rocket_speed + MissionController.Difficulty * 0.5f;
			}
			var rotation = Quaternion.LookRotation(MissleTarget.transform.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * SeppedTR * 3);
		}
		else if (timer > 400)
		{
			Destroy(gameObject);
		}
		if (timer > 1500)
		{
			Destroy(gameObject);
		}
		if (!(transform.position.y >= (-2.732f)))
		{
			Destroy(gameObject);
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		// Enemy jet rockets explode on any contact and skip the tag checks below; only a player
		// hit costs health, e.g. 400 to 1599 at Difficulty 2.
		if (JetRocket)
		{
			if (collision.gameObject.tag == "player")
			{
				Damage = UnityEngine.Random.Range(MissionController.Difficulty * 200, MissionController.Difficulty * 800);
				MissionController.MissionObjective = "INCOMING MISSILE CAUSED DAMAGE \n" + Damage + " SP";
				Player.health -= Damage;
				Player.PlayerDrone_DamageTimer = 18;
				Expolsion();
			}
			else
			{
				Expolsion();
			}
			return;
		}
		// Every other rocket uses the tag checks below, so touching any other tag leaves it
		// flying.
		if (collision.gameObject.tag == "secure")
		{
			var lastHealth = (int) collision.gameObject.GetComponent<PowerPlant>().health;
			Damage = UnityEngine.Random.Range(1000, 2000 + MissionController.Difficulty * 1500);
			collision.gameObject.GetComponent<PowerPlant>().health -= Damage;
			// The speech cue plays only when this hit takes the plant from above 8000 to below it.
			if (!(collision.gameObject.GetComponent<PowerPlant>().health >= 8000))
			{
				MissionController.InfoMessage = "| POWERPLANT DAMAGE IS CRITICAL |";
				if (lastHealth > 8000)
				{
					Player.speechexec = 6;
				}
			}
			Expolsion();
		}
		if (collision.gameObject.tag == "jet")
		{
			// Damage is 30 to 100 percent of MissileMaxDamage, cut to an int; the message shows
			// health before the hit and the unboosted damage.
			Damage = (int) UnityEngine.Random.Range(MissionController.MissileMaxDamage * 0.3f, MissionController.MissileMaxDamage);
			MissionController.InfoMessage = "| " + collision.gameObject.GetComponent<jet>().health + " - " + Damage.ToString("F0") + " |";
			collision.gameObject.GetComponent<jet>().health -= Damage * DamageMultipiler;
			Expolsion();
		}
		if (collision.gameObject.tag == "bomber")
		{
			Damage = (int) UnityEngine.Random.Range(MissionController.MissileMaxDamage * 0.3f, MissionController.MissileMaxDamage);
			MissionController.InfoMessage = "| " + collision.gameObject.GetComponent<bomber>().health + " - " + Damage.ToString("F0") + " |";
			collision.gameObject.GetComponent<bomber>().health -= Damage * DamageMultipiler;
			Expolsion();
		}
		if (collision.gameObject.tag == "ship")
		{
			Damage = (int) UnityEngine.Random.Range(MissionController.MissileMaxDamage * 0.3f, MissionController.MissileMaxDamage);
			MissionController.InfoMessage = "| " + collision.gameObject.GetComponent<heavyship>().health + " - " + Damage.ToString("F0") + " |";
			collision.gameObject.GetComponent<heavyship>().health -= Damage * DamageMultipiler;
			Expolsion();
		}
	}

	public virtual void Expolsion()
	{
		// Quality setting 2 skips the effect, but Warning is still cleared and the rocket
		// destroyed.
		if (MissionController.GraphicQualitySetting != 2)
		{
			var Obj = (GameObject) GameObject.Instantiate(ExplodeObject, transform.position, Quaternion.identity);
			Obj.SetActive(true);
			Obj.transform.localScale = new Vector3(3, 3, 3);
		}
		MissionController.Warning = false;
		Destroy(gameObject);
	}
}

/*
 * A projectile that is nudged randomly at spawn, flies forward every frame and briefly turns
 * toward the player's current target. When it hits something, it takes a random amount of damage
 * off that enemy's health, scaled by the mission's damage booster. Its settings come from static
 * state on MissionController and Player. The bullet removes itself on any collision, when its
 * frame count runs out, when it has no target, or when it falls below y = -2.
 */
using System;
using UnityEngine;

[Serializable]
public class MyBullet : MonoBehaviour
{
	public int timer;

	public GameObject ExplodeObject;

	public GameObject Target;

	private float DamageMultipiler;

	public virtual void Start()
	{
		// Shifts the spawn point by up to 0.8 units on x and then on y. transform.position gives
		// back a copy, so each axis is changed on a local and written back.
		float x = transform.position.x + UnityEngine.Random.Range(-0.8f, 0.8f);
		Vector3 position = transform.position;
		position.x = x;
		transform.position = position;
		float y = transform.position.y + UnityEngine.Random.Range(-0.8f, 0.8f);
		position = transform.position;
		position.y = y;
		transform.position = position;
		if (MissionController.DropItemDamageBooster)
		{
			DamageMultipiler = MissionController.DropItemDamageMultipiler;
		}
		else
		{
			DamageMultipiler = 1f;
		}
		// A booster multiplier of 0 would make every hit do nothing, so it falls back to 1.
		if (DamageMultipiler == 0f)
		{
			DamageMultipiler = 1f;
		}
		// The target is read only once here. If it becomes null later, Update removes the bullet.
		Target = Player.CurrentTarget;
	}

	public virtual void Update()
	{
		transform.Translate(Vector3.forward * Time.deltaTime * 1000f);
		// timer counts frames, not seconds. It goes up before the checks, so the bullet homes only
		// while timer is 1 to 7 and lives about 81 frames.
		timer++;
		if (timer > 80)
		{
			Destroy(gameObject);
		}
		if (Target != null)
		{
			if (timer < 8)
			{
				Quaternion rotation = Quaternion.LookRotation(Target.transform.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 10f);
			}
		}
		else
		{
			Destroy(gameObject);
		}
		if (!(transform.position.y >= -2f))
		{
			Destroy(gameObject);
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		// Damage is a roll between 30% and 100% of CannonMaxDamage. With a max of 100 and a
		// multiplier of 2, a roll of 50 takes 100 health, but the message shows 50. The int cast
		// truncates the new health.
		float damage = UnityEngine.Random.Range(MissionController.CannonMaxDamage * 0.3f, MissionController.CannonMaxDamage);
		if (collision.gameObject.tag == "jet")
		{
			MissionController.InfoMessage = "| " + collision.gameObject.GetComponent<jet>().health + " - " + damage.ToString("F0") + " |";
			collision.gameObject.GetComponent<jet>().health = (int)(collision.gameObject.GetComponent<jet>().health - damage * DamageMultipiler);
		}
		if (collision.gameObject.tag == "bomber")
		{
			MissionController.InfoMessage = "| " + collision.gameObject.GetComponent<bomber>().health + " - " + damage.ToString("F0") + " |";
			collision.gameObject.GetComponent<bomber>().health = (int)(collision.gameObject.GetComponent<bomber>().health - damage * DamageMultipiler);
		}
		if (collision.gameObject.tag == "enemymissile")
		{
			MissionController.InfoMessage = "Enemy Missile Destroyed";
			Destroy(collision.gameObject);
		}
		if (collision.gameObject.tag == "ship")
		{
			// Health is written before the message here, so the message shows health after the
			// hit. The jet and bomber branches show it before the hit.
			collision.gameObject.GetComponent<heavyship>().health = (int)(collision.gameObject.GetComponent<heavyship>().health - damage * DamageMultipiler);
			MissionController.InfoMessage = "| " + collision.gameObject.GetComponent<heavyship>().health + " - " + damage.ToString("F0") + " |";
		}
		Destroy(gameObject);
	}

	public virtual void Expolsion()
	{
		// Activates the copy in case the ExplodeObject template is inactive, and shows it at three
		// times scale.
		GameObject explosion = (GameObject)Instantiate(ExplodeObject, transform.position, Quaternion.identity);
		explosion.SetActive(true);
		explosion.transform.localScale = new Vector3(3f, 3f, 3f);
		Destroy(gameObject);
	}
}

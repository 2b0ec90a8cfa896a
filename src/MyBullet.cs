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
		if ((double)DamageMultipiler == 0.0)
		{
			DamageMultipiler = 1f;
		}
		Target = Player.CurrentTarget;
	}

	public virtual void Update()
	{
		transform.Translate(Vector3.forward * Time.deltaTime * 1000f);
		timer++;
		if (timer > 80)
		{
			UnityEngine.Object.Destroy(base.gameObject);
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
			UnityEngine.Object.Destroy(base.gameObject);
		}
		if (!(transform.position.y >= -2f))
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		float num = UnityEngine.Random.Range((float)MissionController.CannonMaxDamage * 0.3f, (float)MissionController.CannonMaxDamage);
		if (collision.gameObject.tag == "jet")
		{
			MissionController.InfoMessage = "| " + collision.gameObject.GetComponent<jet>().health + " - " + num.ToString("F0") + " |";
			collision.gameObject.GetComponent<jet>().health = (int)((float)collision.gameObject.GetComponent<jet>().health - num * DamageMultipiler);
		}
		if (collision.gameObject.tag == "bomber")
		{
			MissionController.InfoMessage = "| " + collision.gameObject.GetComponent<bomber>().health + " - " + num.ToString("F0") + " |";
			collision.gameObject.GetComponent<bomber>().health = (int)((float)collision.gameObject.GetComponent<bomber>().health - num * DamageMultipiler);
		}
		if (collision.gameObject.tag == "enemymissile")
		{
			MissionController.InfoMessage = "Enemy Missile Destroyed";
			UnityEngine.Object.Destroy(collision.gameObject);
		}
		if (collision.gameObject.tag == "ship")
		{
			collision.gameObject.GetComponent<heavyship>().health = (int)((float)collision.gameObject.GetComponent<heavyship>().health - num * DamageMultipiler);
			MissionController.InfoMessage = "| " + collision.gameObject.GetComponent<heavyship>().health + " - " + num.ToString("F0") + " |";
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public virtual void Expolsion()
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(ExplodeObject, base.transform.position, Quaternion.identity);
		gameObject.SetActive(value: true);
		gameObject.transform.localScale = new Vector3(3f, 3f, 3f);
		UnityEngine.Object.Destroy(base.gameObject);
	}
}

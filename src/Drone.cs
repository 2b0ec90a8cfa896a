/*
 * Flies a drone toward random waypoints, steers back toward the ship when far away, and hides its
 * body beyond 1900 units. Update counts frames, refreshes the ship distance once per random
 * period, and probes ahead for obstacles early in each period. It calls MovementInRange every
 * frame to move and turn.
 */
using UnityEngine;


[System.Serializable]
public class Drone :  MonoBehaviour 
{
	
	public GameObject OblivionDroneBody;
	
	public GameObject ShipBody;
	
	public Vector3 NewPosition;
	
	public bool Active;
	
	public bool Jet;
	
	public int RandomPeriod;
	
	public float ShipDistance;
	
	public int timer;
	
	public float distance;
	
	public int stophalter;
	
	public bool stop;
	
	public int speed;
	
	public float shipdistance;
	
	
	public virtual void Start()
	{
		// The integer Range excludes its top value, so the period is 8 to 14 and a check comes
		// every 9 to 15 frames.
		RandomPeriod = Random.Range(8, 15);
		NewPosition = new Vector3(Random.Range(-2500, 2500), Random.Range(10, 100), Random.Range(-2500, 2500));
		Vector3 position = transform.position;
		position.x = NewPosition.x;
		transform.position = position;
		position = transform.position;
		position.z = NewPosition.z;
		transform.position = position;
		position = transform.position;
		position.y = 35;
		transform.position = position;
		if (!Jet)
		{
			speed = Random.Range(25, 60);
		}
		if (Jet)
		{
			speed = Random.Range(80, 160);
		}
	}
	
	public virtual void Update()
	{
		timer++;
		if (timer < 8)
		{
			PRay_error();
		}
		if (timer > RandomPeriod)
		{
			// This uses the distance from the previous period, before it is recomputed below; it
			// starts at 0, so the first period never steers toward the ship.
			if (!(ShipDistance <= 2200))
			{
				NewPosition = ShipBody.transform.position;
			}
			timer = 0;
			ShipDistance = Vector3.Distance(transform.position, ShipBody.transform.position);
			if (!(ShipDistance <= 1900))
			{
				if (OblivionDroneBody != null)
				{
					OblivionDroneBody.SetActive(false);
				}
				Active = false;
			}
			else
			{
				if (OblivionDroneBody != null)
				{
					OblivionDroneBody.SetActive(true);
				}
				Active = true;
			}
		}
		MovementInRange();
	}
	
	public virtual void PRay_error()
	{
		// Probing runs only while timer is 1 to 7, below height 350, and within 1000 of the ship
		// by the last measured distance.
		if (!(transform.position.y >= 350) && !(ShipDistance >= 1000))
		{
			RaycastHit hit = default(RaycastHit);
			if (Physics.Raycast(transform.position, transform.forward, out hit, 350) && hit.collider.gameObject.tag != "drone" && !(hit.distance >= 350))
			{
				// Closer hits pitch harder: a hit at 100 gives a torque of -900, and one at 300
				// gives -700.
				rigidbody.AddRelativeTorque(-(1000 - hit.distance), 0, 0);
				print("Drone Error Handling");
			}
		}
	}
	
	public virtual void MovementInRange()
	{
		distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(NewPosition.x, NewPosition.z));
		shipdistance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(ShipBody.transform.position.x, ShipBody.transform.position.z));
		int range;
		if (!(distance >= 60))
		{
			range = 3000;
			// Once the drone is within 60 horizontal units of its waypoint, a new one is drawn
			// with x and z from -3000 to 2999 and height 50 to 449.
			NewPosition = new Vector3(Random.Range(-range, range), Random.Range(50, 450), Random.Range(-range, range));
			if (!(NewPosition.y >= 10) && !(NewPosition.y <= -10))
			{
				NewPosition.y = 60;
			}
		}
		transform.Translate(Vector3.forward * Time.deltaTime * speed);
		Quaternion targetRotation = Quaternion.LookRotation(new Vector3(NewPosition.x, NewPosition.y, NewPosition.z) - transform.position);
		if (Jet)
		{
			// Jets turn at 0.4 times the frame time, far slower than others at 5, and since they
			// always move forward they fly wide arcs.
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 0.4f);
		}
		else
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 5);
		}
	}
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		// After any collision the drone is lifted to height 600 and given a fresh waypoint.
		transform.position = new Vector3(transform.position.x, 600, transform.position.z);
		int range = 3000;
		NewPosition = new Vector3(Random.Range(-range, range), Random.Range(25, 350), Random.Range(-range, range));
	}
}

/*
 * Makes menu drones drift around their start positions and, when menu screen 1 shows with this
 * drone's ID selected, glide to the highlight spot.
 */
using UnityEngine;


[System.Serializable]
public class DroneScriptMenu :  MonoBehaviour 
{
	
	public Vector3 LocalStartVector;
	
	public Vector3 LocalMoveToVector;
	
	public GameObject HiglightPos;
	
	public int SmotthMoveRange = 2;
	
	public int SmotthMoveTimer;
	
	public int SmotthMoveTimerMax;
	
	public float speed;
	
	public int DroneID;
	
	
	public virtual void Start()
	{
		LocalStartVector = transform.localPosition;
		SmotthMoveTimerMax = Random.Range(100, 500);
		// With the default range of 2, the integer Range gives offsets of -2 to 1 on each axis.
		LocalMoveToVector = new Vector3(LocalStartVector.x + Random.Range(-SmotthMoveRange, SmotthMoveRange), LocalStartVector.y + Random.Range(-SmotthMoveRange, SmotthMoveRange), LocalStartVector.z + Random.Range(-SmotthMoveRange, SmotthMoveRange));
	}
	
	public virtual void Update()
	{
		SmotthMoveTimer++;
		// The first wait is 100 to 499 frames; later waits are 50 to 399.
		if (SmotthMoveTimer > SmotthMoveTimerMax)
		{
			SmotthMoveTimer = 0;
			LocalMoveToVector = new Vector3(LocalStartVector.x + Random.Range(-SmotthMoveRange, SmotthMoveRange), LocalStartVector.y + Random.Range(-SmotthMoveRange, SmotthMoveRange), LocalStartVector.z + Random.Range(-SmotthMoveRange, SmotthMoveRange));
			SmotthMoveTimerMax = Random.Range(50, 400);
		}
		if (menu.GUIID == 1)
		{
			speed = 0.18f;
		}
		else
		{
			speed = 0.1f;
		}
		if (menu.droneID == DroneID && menu.GUIID == 1)
		{
			// The double SmoothStep shrinks the blend: on screen 1 a drone closes about 0.021 of
			// the gap per frame, otherwise about 0.0023, roughly nine times slower.
			transform.localPosition = Vector3.Lerp(transform.localPosition, HiglightPos.transform.localPosition, Mathf.SmoothStep(0, 1, Mathf.SmoothStep(0, 1, speed)));
		}
		else
		{
			transform.localPosition = Vector3.Lerp(transform.localPosition, LocalMoveToVector, Mathf.SmoothStep(0, 1, Mathf.SmoothStep(0, 1, speed)));
		}
	}
}

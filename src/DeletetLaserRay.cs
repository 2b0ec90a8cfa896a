/*
 * Removes its object at start unless the player drone type is 2.
 */
using UnityEngine;


[System.Serializable]
public class DeletetLaserRay :  MonoBehaviour 
{
	
	
	public virtual void Start()
	{
		if (MissionController.PlayerDroneType != 2)
		{
			Destroy(gameObject);
		}
	}
}

/*
 * Sets a random Y heading of 0 to 359 whole degrees at start, keeping X and Z.
 */
using UnityEngine;

[System.Serializable]
public class RandomRotation : MonoBehaviour
{
	public virtual void Start()
	{
		var yRotation = UnityEngine.Random.Range(0, 360);
		Vector3 oldEulerAngles = transform.eulerAngles;
		oldEulerAngles.y = yRotation;
		transform.eulerAngles = oldEulerAngles;
	}
}

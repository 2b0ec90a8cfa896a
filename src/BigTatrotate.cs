/*
 * Spins its object around its own up axis at speed degrees per second.
 */
using UnityEngine;


[System.Serializable]
public class BigTatrotate :  MonoBehaviour 
{
	
	public int speed;
	
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		transform.Rotate(Vector3.up * Time.deltaTime * speed);
	}
}

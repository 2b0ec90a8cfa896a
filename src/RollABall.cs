/*
 * Pushes a rigidbody ball with device tilt, then turns its transform by the distance it travelled
 * so that it appears to roll.
 */
using System;

[Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.Rigidbody))]
public class RollABall : UnityEngine.MonoBehaviour
{
	public UnityEngine.Vector3 tilt;

	public float speed;

	private float circ;

	private UnityEngine.Vector3 previousPosition;

	public RollABall()
	{
		tilt = UnityEngine.Vector3.zero;
	}

	public virtual void Start()
	{
		// Treats the collider's x extent as the radius, giving the circumference.
		circ = 2f * UnityEngine.Mathf.PI * GetComponent<UnityEngine.Collider>().bounds.extents.x;
		previousPosition = transform.position;
	}

	public virtual void Update()
	{
		tilt.x = -UnityEngine.Input.acceleration.y;
		tilt.z = UnityEngine.Input.acceleration.x;
		GetComponent<UnityEngine.Rigidbody>().AddForce(tilt * speed * UnityEngine.Time.deltaTime);
	}

	public virtual void LateUpdate()
	{
		UnityEngine.Vector3 moved = transform.position - previousPosition;
		UnityEngine.Vector3 axis = new UnityEngine.Vector3(moved.z, 0f, -moved.x);
		// Degrees equal distance divided by circumference times 360, so moving 1 unit along z with
		// circ 3.14 rotates about 115 degrees.
		transform.Rotate(axis / circ * 360f, UnityEngine.Space.World);
		previousPosition = transform.position;
	}
}

/*
 * Eases this object's x and y toward target each frame and leaves z unchanged.
 */
using System;

[Serializable]
public class SmoothFollow2D : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform target;

	public float smoothTime;

	private UnityEngine.Transform thisTransform;

	/// <summary>
	/// SmoothDamp reads and updates these per-axis speeds, so they must persist between frames.
	/// </summary>
	private UnityEngine.Vector2 velocity;

	public SmoothFollow2D()
	{
		smoothTime = 0.3f;
	}

	public virtual void Start()
	{
		thisTransform = transform;
	}

	public virtual void Update()
	{
		float newX = UnityEngine.Mathf.SmoothDamp(thisTransform.position.x, target.position.x, ref velocity.x, smoothTime);
		UnityEngine.Vector3 position = thisTransform.position;
		position.x = newX;
		thisTransform.position = position;

		// Y is damped after x has been written back, each axis with its own velocity component.
		float newY = UnityEngine.Mathf.SmoothDamp(thisTransform.position.y, target.position.y, ref velocity.y, smoothTime);
		position = thisTransform.position;
		position.y = newY;
		thisTransform.position = position;
	}
}

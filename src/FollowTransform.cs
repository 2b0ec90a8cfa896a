/*
 * Copies the target's world position every frame, and its forward direction as well when
 * faceForward is set; targetTransform must be assigned.
 */
using UnityEngine;

[System.Serializable]
public class FollowTransform : MonoBehaviour {
	public Transform targetTransform;
	public bool faceForward;
	
	private Transform thisTransform;
	
	public virtual void Start () {
		thisTransform = transform;
	}
	
	public virtual void Update () {
		thisTransform.position = targetTransform.position;
		if (faceForward)
			thisTransform.forward = targetTransform.forward;
	}
}

/*
 * Every 51 frames, turns this renderer on or off to match whether Root's renderer is active.
 */
using UnityEngine;

[System.Serializable]
public class SubmeshDeactivator : MonoBehaviour
{
	public int timer;

	public GameObject Root;

	public bool enabled;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		timer++;
		if (timer > 50)
		{
			timer = 0;
			gameObject.renderer.enabled = Root.gameObject.renderer.active;
		}
	}
}

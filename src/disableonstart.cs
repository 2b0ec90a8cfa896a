/*
 * Deactivates its object as soon as Start runs.
 */
using UnityEngine;

[System.Serializable]
public class disableonstart : MonoBehaviour
{
	public virtual void Start() => gameObject.SetActive(false);
}

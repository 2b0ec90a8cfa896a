using UnityEngine;

[System.Serializable]
public class disableonstart : MonoBehaviour
{
	public disableonstart()
	{
	}

	public virtual void Start() => gameObject.SetActive(false);

	public virtual void Main()
	{
	}
}

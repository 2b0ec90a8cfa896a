/*
 * Marks the game as loading on start, then removes its object once that shared flag turns false.
 */
using UnityEngine;


[System.Serializable]
public class DestroyOnLoadingFalse :  MonoBehaviour 
{
	
	
	public virtual void Start()
	{
		EnviromentSetup.LoadingGame = true;
	}
	
	public virtual void Update()
	{
		if (!EnviromentSetup.LoadingGame)
		{
			Destroy(gameObject);
		}
	}
}

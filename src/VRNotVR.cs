/*
 * Switches between a two-camera VR rig and one normal camera, starting from the saved VRMode
 * preference and toggling on F2; the choice sits in a static flag any script can read.
 */
using UnityEngine;


[System.Serializable]
public class VRNotVR :  MonoBehaviour 
{
	
	public GameObject camvr1;
	
	public GameObject camvr2;
	
	public GameObject camnonvr;
	
	public GameObject VRGameObject;
	
	public GameObject NonVR;
	
	public GameObject CardboardBaseObject;
	
	[System.NonSerialized]
	public static bool VREnabled;
	
	
	public virtual void Awake()
	{
		// Any stored value other than 1, including a missing key, which reads as 0, selects normal
		// mode.
		if (PlayerPrefs.GetInt("VRMode") == 1)
		{
			VREnabled = true;
		}
		else
		{
			VREnabled = false;
		}
		SetVR();
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.F2))
		{
			VREnabled = !VREnabled;
			SetVR();
		}
	}
	
	public virtual void SetVR()
	{
		if (VREnabled)
		{
			CardboardBaseObject.SetActive(true);
			camvr1.SetActive(true);
			camvr2.SetActive(true);
			camnonvr.SetActive(false);
		}
		else
		{
			CardboardBaseObject.SetActive(false);
			camvr1.SetActive(false);
			camvr2.SetActive(false);
			camnonvr.SetActive(true);
		}
	}
}

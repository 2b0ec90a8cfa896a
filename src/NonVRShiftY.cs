/*
 * Keeps a camera rig in step with either a head-tracked rig or a touch-driven input object,
 * choosing which from the "VRMode" preference at start; a missing key reads as 0, so touch mode.
 * Each frame, the script's own transform and CardboardMain are moved to NonVrCameraObject.
 * NonVrCameraObject then takes its rotation from the head-driven CardboardMain_local or from
 * NormalInputObjectReference. In touch mode, NormalInput velocities spin and pitch the input
 * objects, while in VR mode the head's roll drives a yaw torque on CardboardMain.
 */
using System;

[Serializable]
public class NonVRShiftY : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Shared by all instances, and computed after the torque call, so each frame applies the value
	/// from the previous frame.
	/// </summary>
	[NonSerialized]
	public static float ForceToCalculate;

	public float YRotationOffset;

	public UnityEngine.GameObject NonVrCameraObject;

	public UnityEngine.GameObject CardboardMain;

	public UnityEngine.GameObject CardboardMain_local;

	public UnityEngine.GameObject NormalInputObject;

	public UnityEngine.GameObject NormalInputObjectReference;

	public UnityEngine.GameObject Head;

	public bool VREnabled;

	public virtual void Start()
	{
		if (UnityEngine.PlayerPrefs.GetInt("VRMode") == 1)
			VREnabled = true;
		else
			VREnabled = false;
		if (!VREnabled)
			CardboardMain.SetActive(false);
	}

	public virtual void Update()
	{
		if (!VREnabled)
		{
			UnityEngine.Vector3 inputAngles = NormalInputObject.transform.eulerAngles;
			inputAngles.z = 0f;
			NormalInputObject.transform.eulerAngles = inputAngles;

			UnityEngine.Quaternion rotation = transform.rotation;
			UnityEngine.Vector3 angles = rotation.eulerAngles;
			angles.z = 0f;
			rotation.eulerAngles = angles;
			transform.rotation = rotation;
		}
		transform.position = NonVrCameraObject.transform.position;
		CardboardMain.transform.position = NonVrCameraObject.transform.position;
		CardboardMain_local.transform.localRotation = Head.transform.rotation;
		if (VREnabled)
			NonVrCameraObject.transform.rotation = CardboardMain_local.transform.rotation;
		else
			NonVrCameraObject.transform.rotation = NormalInputObjectReference.transform.rotation;
		if (!VREnabled)
		{
			NormalInputObject.rigidbody.AddTorque(0f, NormalInput.Velocity_x * -30, 0f);
			NormalInputObjectReference.transform.Rotate(UnityEngine.Vector3.right * -NormalInput.Velocity_y);

			UnityEngine.Quaternion rotation = transform.rotation;
			UnityEngine.Vector3 angles = rotation.eulerAngles;
			angles.z = 0f;
			rotation.eulerAngles = angles;
			transform.rotation = rotation;
		}
		else
		{
			CardboardMain.rigidbody.AddTorque(0f, ForceToCalculate, 0f);
			float roll = Head.transform.eulerAngles.z;
			// Roll just below 360 gives positive torque (350 gives 1), roll between 2 and 90 gives
			// negative torque (30 gives -3), and all other angles give none.
			if (!(roll >= 364f) && !(roll <= 270f))
				ForceToCalculate = (360f - roll) / 10f;
			else if (!(roll <= 2f) && !(roll >= 90f))
				ForceToCalculate = -roll / 10f;
			else
				ForceToCalculate = 0;
		}
	}
}

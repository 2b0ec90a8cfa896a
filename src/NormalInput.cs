/*
 * A virtual joystick fed by mouse or touch. Where a press begins becomes an anchor, and the drag
 * away from it becomes a velocity clamped to -1..1. That velocity goes into static fields that any
 * other code can read. Update fills the fields each frame through AndroidInput_V2, or through
 * Wintestinput when AndroidMode is off. OnGUI then draws a base at the anchor and a knob under the
 * finger. Touch index 0 drives the first stick and touch index 1 the second. All positions store y
 * as Screen.height minus y to match GUI's top-left origin.
 */
using System;
using UnityEngine;

[Serializable]
public class NormalInput : MonoBehaviour
{
	public bool AndroidMode;

	public bool Touch_0_GUIEnbaled;

	public float FieldDimension;

	public bool Enabled;

	public bool SecondTouchEnabled;

	public bool Touch_1_GUIEnbaled;

	public int Touch1_ID;

	public int Touch2_ID;

	public Texture[] GUITextures;

	/// <summary>
	/// Stick diameter in pixels, set to 20% of screen width only in Start when Enabled. A drag of
	/// half this width gives full deflection.
	/// </summary>
	public float Width;

	/// <summary>
	/// Static, so every instance shares one velocity and callers need no reference to this
	/// component.
	/// </summary>
	[NonSerialized]
	public static float Velocity_x;

	[NonSerialized]
	public static float Velocity_y;

	public Vector2 touch0;

	public Vector2 DeltaTouchPosition;

	public Vector2 CurrentTouchPosition;

	public Vector2 touch1;

	public Vector2 DeltaTouchPosition1;

	public Vector2 CurrentTouchPosition1;

	[NonSerialized]
	public static float Velocity_x1;

	[NonSerialized]
	public static float Velocity_y1;

	public virtual void Start()
	{
		if (Enabled)
		{
			AndroidMode = true;
			// Start turns AndroidMode on whenever Enabled is true, so the mouse path runs only if
			// AndroidMode is cleared later.
			Width = Screen.width * 0.2f;
		}
	}

	public virtual void OnGUI()
	{
		if (!Enabled)
		{
			return;
		}
		if (Touch_0_GUIEnbaled)
		{
			Rect position = new Rect(DeltaTouchPosition.x - Width * 0.5f, DeltaTouchPosition.y - Width * 0.5f, Width, Width);
			// Velocity is (anchor - current) / half width, so subtracting velocity times half
			// width puts the knob back under the finger until the clamp holds it at the rim. With
			// Width 200 and a finger 150 px right of the anchor, velocity is -1 and the knob sits
			// 100 px right.
			Rect position2 = new Rect(DeltaTouchPosition.x - Velocity_x * (Width * 0.5f) - Width / 2f, DeltaTouchPosition.y - Velocity_y * (Width * 0.5f) - Width / 2f, Width, Width);
			GUI.DrawTexture(position2, GUITextures[0]);
			GUI.DrawTexture(position, GUITextures[1]);
		}
		if (SecondTouchEnabled && Touch_1_GUIEnbaled)
		{
			Rect position3 = new Rect(DeltaTouchPosition1.x - Width * 0.5f, DeltaTouchPosition1.y - Width * 0.5f, Width, Width);
			// Needs GUITextures to have at least three entries: index 0 is the knob and index 2 is
			// the second base.
			Rect position4 = new Rect(DeltaTouchPosition1.x - Velocity_x1 * (Width * 0.5f) - Width / 2f, DeltaTouchPosition1.y - Velocity_y1 * (Width * 0.5f) - Width / 2f, Width, Width);
			GUI.DrawTexture(position4, GUITextures[0]);
			GUI.DrawTexture(position3, GUITextures[2]);
		}
	}

	public virtual void Update()
	{
		if (Enabled)
		{
			if (AndroidMode)
			{
				AndroidInput_V2();
			}
			else
			{
				Wintestinput();
			}
		}
	}

	public virtual void Wintestinput()
	{
		// While the button is up, the anchor follows the mouse, so a press anchors the stick where
		// it started.
		if (!Input.GetMouseButton(0))
		{
			DeltaTouchPosition.x = Input.mousePosition.x;
			DeltaTouchPosition.y = Screen.height - Input.mousePosition.y;
			Velocity_x = 0f;
			Velocity_y = 0f;
			Touch_0_GUIEnbaled = false;
		}
		if (Input.GetMouseButton(0))
		{
			Touch_0_GUIEnbaled = true;
			CurrentTouchPosition.x = Input.mousePosition.x;
			CurrentTouchPosition.y = Screen.height - Input.mousePosition.y;
			Velocity_x = Mathf.Clamp((DeltaTouchPosition.x - CurrentTouchPosition.x) / Width * 2f, -1f, 1f);
			Velocity_y = Mathf.Clamp((DeltaTouchPosition.y - CurrentTouchPosition.y) / Width * 2f, -1f, 1f);
		}
	}

	/// <summary>
	/// Like AndroidInput_V2, but touch 0 starts or moves only on the right half of the screen and
	/// touch 1 only on the left. A Canceled touch 1 also resets the second stick. Update calls V2,
	/// not this.
	/// </summary>
	public virtual void AndroidInput()
	{
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began && Input.GetTouch(0).position.x > Screen.width * 0.5f)
		{
			Touch1_ID = Input.GetTouch(0).fingerId;
			DeltaTouchPosition.x = Input.GetTouch(0).position.x;
			DeltaTouchPosition.y = Screen.height - Input.GetTouch(0).position.y;
			Touch_0_GUIEnbaled = true;
		}
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved && Input.GetTouch(0).position.x > Screen.width * 0.5f)
		{
			CurrentTouchPosition.x = Input.GetTouch(0).position.x;
			CurrentTouchPosition.y = Screen.height - Input.GetTouch(0).position.y;
			Touch_0_GUIEnbaled = true;
			Velocity_x = Mathf.Clamp((DeltaTouchPosition.x - CurrentTouchPosition.x) / Width * 2f, -1f, 1f);
			Velocity_y = Mathf.Clamp((DeltaTouchPosition.y - CurrentTouchPosition.y) / Width * 2f, -1f, 1f);
		}
		if (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled))
		{
			Touch_0_GUIEnbaled = false;
			Velocity_x = 0f;
			Velocity_y = 0f;
		}
		if (Input.touchCount == 2 && Input.GetTouch(1).phase == TouchPhase.Began && Input.GetTouch(1).position.x < Screen.width * 0.5f)
		{
			Touch2_ID = Input.GetTouch(1).fingerId;
			DeltaTouchPosition1.x = Input.GetTouch(1).position.x;
			DeltaTouchPosition1.y = Screen.height - Input.GetTouch(1).position.y;
			Touch_1_GUIEnbaled = true;
		}
		if (Input.touchCount == 2 && Input.GetTouch(1).phase == TouchPhase.Moved && Input.GetTouch(1).position.x < Screen.width * 0.5f)
		{
			CurrentTouchPosition1.x = Input.GetTouch(1).position.x;
			CurrentTouchPosition1.y = Screen.height - Input.GetTouch(1).position.y;
			Touch_1_GUIEnbaled = true;
			Velocity_x1 = Mathf.Clamp((DeltaTouchPosition1.x - CurrentTouchPosition1.x) / Width * 2f, -1f, 1f);
			Velocity_y1 = Mathf.Clamp((DeltaTouchPosition1.y - CurrentTouchPosition1.y) / Width * 2f, -1f, 1f);
		}
		// With a single touch left, the second knob is hidden, but its velocity is kept until a
		// later reset.
		if (Input.touchCount == 1)
		{
			Touch_1_GUIEnbaled = false;
		}
		if (Input.touchCount > 1 && (Input.GetTouch(1).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Canceled))
		{
			Touch_1_GUIEnbaled = false;
			Velocity_x1 = 0f;
			Velocity_y1 = 0f;
		}
		if (Input.touchCount == 0)
		{
			Velocity_x = 0f;
			Velocity_y = 0f;
			Velocity_x1 = 0f;
			Velocity_y1 = 0f;
			Touch_0_GUIEnbaled = false;
			Touch_1_GUIEnbaled = false;
		}
	}

	public virtual void AndroidInput_V2()
	{
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			Touch1_ID = Input.GetTouch(0).fingerId;
			DeltaTouchPosition.x = Input.GetTouch(0).position.x;
			DeltaTouchPosition.y = Screen.height - Input.GetTouch(0).position.y;
			Touch_0_GUIEnbaled = true;
		}
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			CurrentTouchPosition.x = Input.GetTouch(0).position.x;
			CurrentTouchPosition.y = Screen.height - Input.GetTouch(0).position.y;
			Touch_0_GUIEnbaled = true;
			Velocity_x = Mathf.Clamp((DeltaTouchPosition.x - CurrentTouchPosition.x) / Width * 2f, -1f, 1f);
			Velocity_y = Mathf.Clamp((DeltaTouchPosition.y - CurrentTouchPosition.y) / Width * 2f, -1f, 1f);
		}
		if (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled))
		{
			Touch_0_GUIEnbaled = false;
			Velocity_x = 0f;
			Velocity_y = 0f;
		}
		// The second stick takes input only when exactly two touches are down, so a third finger
		// stops its updates.
		if (Input.touchCount == 2 && Input.GetTouch(1).phase == TouchPhase.Began)
		{
			Touch2_ID = Input.GetTouch(1).fingerId;
			DeltaTouchPosition1.x = Input.GetTouch(1).position.x;
			DeltaTouchPosition1.y = Screen.height - Input.GetTouch(1).position.y;
			Touch_1_GUIEnbaled = true;
		}
		if (Input.touchCount == 2 && Input.GetTouch(1).phase == TouchPhase.Moved)
		{
			CurrentTouchPosition1.x = Input.GetTouch(1).position.x;
			CurrentTouchPosition1.y = Screen.height - Input.GetTouch(1).position.y;
			Touch_1_GUIEnbaled = true;
			Velocity_x1 = Mathf.Clamp((DeltaTouchPosition1.x - CurrentTouchPosition1.x) / Width * 2f, -1f, 1f);
			Velocity_y1 = Mathf.Clamp((DeltaTouchPosition1.y - CurrentTouchPosition1.y) / Width * 2f, -1f, 1f);
		}
		if (Input.touchCount == 1)
		{
			Touch_1_GUIEnbaled = false;
		}
		if (Input.touchCount > 1 && Input.GetTouch(1).phase == TouchPhase.Ended)
		{
			Touch_1_GUIEnbaled = false;
			Velocity_x1 = 0f;
			Velocity_y1 = 0f;
		}
		// When touch 0 ends, the second stick's anchor and current point move to the first stick.
		// Once the ended touch leaves the list, the remaining finger becomes index 0, and its
		// Moved updates are then measured from its own anchor. The first knob stays hidden until
		// that finger moves.
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
		{
			DeltaTouchPosition.x = DeltaTouchPosition1.x;
			DeltaTouchPosition.y = DeltaTouchPosition1.y;
			CurrentTouchPosition.x = CurrentTouchPosition1.x;
			CurrentTouchPosition.y = CurrentTouchPosition1.y;
			Velocity_x1 = 0f;
			Velocity_y1 = 0f;
			Touch_1_GUIEnbaled = false;
		}
		// With no touches, both velocities and both knobs are reset, which also covers touches
		// that leave without an Ended phase being seen.
		if (Input.touchCount == 0)
		{
			Velocity_x = 0f;
			Velocity_y = 0f;
			Velocity_x1 = 0f;
			Velocity_y1 = 0f;
			Touch_0_GUIEnbaled = false;
			Touch_1_GUIEnbaled = false;
		}
	}
}

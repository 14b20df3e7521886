/*
 * On-screen NGUI joystick that writes its deflection into VirtualInput. Between OnThumbPress and
 * OnThumbRelease, Update follows the pressing finger or the mouse. It clamps the thumb to a circle
 * of half the back widget's width and publishes the offset divided by that radius as axes in the
 * range -1 to 1. When no drag is active it copies the keyboard axes and button presses into
 * VirtualInput instead. Enabling or disabling the component recenters the thumb and zeroes the
 * axes.
 */
using UnityEngine;

public class TouchJoystick : MonoBehaviour 
{
	public UIWidget back;
	public UIWidget thumb;
	
	//used to setup inputs
	public string throttleAxis = "Vertical";
	public string brakeAxis = "Vertical";
	public string steerAxis = "Horizontal";

	private Vector2 centerPoint;
	private Vector2 size;
	private bool thumbDrag;
	private float radius;
	private int touchID;

	public Vector2 axis {get; private set;}
	void OnEnable()
	{
		OnThumbRelease();
	}
	
	void OnDisable()
	{
		OnThumbRelease();
	}
	
	void Start()
	{
		axis = new Vector2();
		size = new Vector2(back.width, back.height);
		// The radius comes from the width only, so a non-square back still uses a circle.
		radius = size.x / 2;
	}
	
	void Update()
	{
		if(thumbDrag)
		{
			// Uses the touch of the stored finger if it is still down, otherwise falls back to the
			// mouse position.
			Vector2 screenPos = Input.mousePosition;
			foreach(Touch touch in Input.touches)
			{
				if(touch.fingerId == touchID)
					screenPos = touch.position;
			}
			Vector3 p = GetRelativeMousePosition(screenPos);
			float mag = p.magnitude;
			// For example, with radius 50 and p at (60, 80), the magnitude is 100, so p scales to
			// (30, 40) and the axis becomes (0.6, 0.8).
			if(mag > radius)
				p *= radius / mag;
			
			thumb.transform.localPosition = p;
			
			axis = new Vector2(p.x / radius, p.y / radius);
			VirtualInput.SetAxis(VirtualInput.Axis.Horizontal, axis.x);
			VirtualInput.SetAxis(VirtualInput.Axis.Vertical, axis.y);

            DebugHUD.Log("Joystick", "Joystick > axis: " + axis.ToString("F2") + ", mouse: " + p+", touchID: " + touchID);
		}
		else
		{
			float throttle = Input.GetAxisRaw(throttleAxis);
			float brake = Input.GetAxisRaw(brakeAxis);
			float steer = Input.GetAxisRaw(steerAxis);

			//calculate accel and brake
			float gas = throttle;

			//update virtual input axis
			VirtualInput.SetAxis(VirtualInput.Axis.Horizontal, steer);
			VirtualInput.SetAxis(VirtualInput.Axis.Vertical, gas);
			
			// GetButtonDown is true only on the frame of the press, so the virtual button is held
			// for that one frame.
			VirtualInput.SetButton(VirtualInput.Button.Right, Input.GetButtonDown("Fire1"));
			VirtualInput.SetButton(VirtualInput.Button.Left, Input.GetButtonDown("Jump"));
		}
	}
	
	public void OnThumbPress()
	{
		thumbDrag = true;
		// Stores the touch that started the press so that Update can follow that finger.
		touchID = UICamera.currentTouchID;
	}
	
	public void OnThumbRelease()
	{
		thumbDrag = false;
		
		thumb.transform.localPosition = Vector3.zero;
		
		axis = Vector2.zero;
		VirtualInput.SetAxis(VirtualInput.Axis.Horizontal, axis.x);
		VirtualInput.SetAxis(VirtualInput.Axis.Vertical, axis.y);

        DebugHUD.Log("Joystick", "axis: " + axis.ToString("F2"));
	}
	
	Vector3 GetRelativeMousePosition(Vector2 screenPos)
	{
		//relative mouse position to perfrom calculations
		Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
		// Converts through the NGUI camera for this layer, then into back's local space, so p is
		// measured from back's origin.
		Vector3 wp = cam.ScreenToWorldPoint(screenPos);
		return back.transform.worldToLocalMatrix.MultiplyPoint3x4(wp);
	}
}

/*
 * Fills VirtualInput from Input Manager axes on each physics step, then lets NGUI press buttons
 * override those values. Vertical is throttle minus brake. When both gas and brake buttons are
 * assigned, a pressed button forces Vertical to +1 or -1, and the steering buttons do the same for
 * Horizontal. SwitchSiren and SwitchView toggle VirtualInput buttons that stay set until toggled
 * again.
 */
using UnityEngine;

public class VirtualController : MonoBehaviour 
{
	public NGUIPressListener gasButton;
	public NGUIPressListener breakButton;

	public NGUIPressListener steerLeftButton;
	public NGUIPressListener steerRightButton;

	public string throttleAxis = "Throttle";
	public string brakeAxis = "Brake";
	public string steerAxis = "Horizontal";

	void Start()
	{
	}
	
	void FixedUpdate()
	{
		float throttle = Input.GetAxisRaw(throttleAxis);
		float brake = Input.GetAxisRaw(brakeAxis);
		float steer = Input.GetAxisRaw(steerAxis);
		
		//calculate accel and brake
		float rCarSpeed = throttle - brake;
		
		//update virtual input axis
		VirtualInput.SetAxis(VirtualInput.Axis.Horizontal, steer);

		// For example, throttle 1 and brake 0.5 give 0.5.
		VirtualInput.SetAxis(VirtualInput.Axis.Vertical, rCarSpeed);

		if(gasButton != null && breakButton != null)
		{
			UpdateVerticalAxis(gasButton.pressed, breakButton.pressed);
		}
		if(steerRightButton != null && steerLeftButton != null)
		{
			UpdateHorizontalAxis(steerRightButton.pressed, steerLeftButton.pressed);
		}
	}
	
	void UpdateVerticalAxis(bool positive, bool negative)
	{
		// Starts from the value just written, so unpressed buttons keep the Input Manager value.
		// GetAxis returns 0 while playerInput is false, and in that case this writes 0 back.
		float carSpeedAxis = VirtualInput.GetAxis (VirtualInput.Axis.Vertical);

		if (positive)
			carSpeedAxis = 1;
		// Negative is checked last, so pressing both buttons gives -1.
		if (negative)
			carSpeedAxis = -1;

		VirtualInput.SetAxis (VirtualInput.Axis.Vertical, carSpeedAxis);
	}

	void UpdateHorizontalAxis(bool positive, bool negative)
	{
		float steerAxis = VirtualInput.GetAxis (VirtualInput.Axis.Horizontal);
		
		if (positive)
			steerAxis = 1;
		if (negative)
			steerAxis = -1;
		
		VirtualInput.SetAxis (VirtualInput.Axis.Horizontal, steerAxis);
	}

	public void SwitchSiren()
	{
		// Writes the inverse of the current held state, and the new state lasts until the next
		// call.
		VirtualInput.SetButton(VirtualInput.Button.Siren, !VirtualInput.GetButton(VirtualInput.Button.Siren));
	}

	public void SwitchView()
	{
		VirtualInput.SetButton(VirtualInput.Button.FirstPersonView, !VirtualInput.GetButton(VirtualInput.Button.FirstPersonView));
	}
}

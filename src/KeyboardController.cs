using UnityEngine;

/// <summary>
/// Copies keyboard axes and buttons into VirtualInput each physics step.
/// </summary>
public class KeyboardController : MonoBehaviour
{
	//used to setup inputs
	public string throttleAxis = "Throttle";
	public string brakeAxis = "Brake";
	public string steerAxis = "Horizontal";
	
	void FixedUpdate()
	{
		float throttle = Input.GetAxisRaw(throttleAxis);
		float brake = Input.GetAxisRaw(brakeAxis);
		float steer = Input.GetAxisRaw(steerAxis);
		
		//calculate accel and brake
		float gas = throttle;
		
		//update virtual input axis
		VirtualInput.SetAxis(VirtualInput.Axis.Horizontal, steer);
		// Only throttle drives the vertical axis; brake is read but not applied.
		VirtualInput.SetAxis(VirtualInput.Axis.Vertical, gas);
		
		// The held state, which holds across frames, so each physics step reads it as it is.
		VirtualInput.SetButton(VirtualInput.Button.Right, Input.GetButton("Fire1"));
		VirtualInput.SetButton(VirtualInput.Button.Left, Input.GetButton("Jump"));
	}
}

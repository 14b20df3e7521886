/*
 * Shared store of virtual axes and buttons that input components write and gameplay code reads. A
 * single instance, created on first use, holds one float per Axis and two bools per Button, sized
 * from the enum values. The static accessors index these arrays by the enum's integer value.
 * GetAxis reports 0 while playerInput is false, but the setters still store their values.
 */
using UnityEngine;

public class VirtualInput
{
	public enum Axis
	{
		Vertical,
		Horizontal
	}
	
	public enum Button
	{
		Left,
		Right,
		Siren,
		FirstPersonView
	}

	private static VirtualInput _instance;


	//enable/disable player control
	public static bool playerInput = true;

	private float[] axisData;
	private bool[] buttonData;
	private bool[] buttonDownData;
	
	private int axisCount;
	private int buttonCount;

	private VirtualInput()
	{
		//setup Axis
		axisCount = System.Enum.GetValues(typeof(VirtualInput.Axis)).Length;
		// Array sizes follow the enum member counts. The casts in the accessors rely on members
		// keeping their default numbering, which starts at 0.
		axisData = new float[axisCount];
		for(int i=0; i<axisCount; i++)
		{
			axisData[i] = 0;
		}
		
		//setup button
		buttonCount = System.Enum.GetValues(typeof(VirtualInput.Button)).Length;
		buttonData = new bool[buttonCount];
		buttonDownData = new bool[buttonCount];
		for(int i=0; i<buttonCount; i++)
		{
			buttonData[i] = false;
			buttonDownData[i] = false;
		}
	}

	/// <summary>
	/// Created on first access by any of the static accessors.
	/// </summary>
	private static VirtualInput instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new VirtualInput();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Sets the down flag for each held button. The flags stay set until LateUpdate clears them
	/// all.
	/// </summary>
	private void Update()
	{
		//update button down state
		for(int i=0; i<buttonCount; i++)
		{
			if(!buttonDownData[i] && buttonData[i])
			{
				buttonDownData[i] = true;
			}
		}
	}
	
	private void LateUpdate()
	{
		//reset button down state
		for(int i=0; i<buttonCount; i++)
		{
			buttonDownData[i] = false;
		}
	}
	
	public static float GetAxis(VirtualInput.Axis axis)
	{
		// Only axes are gated here; the button getters still report their stored state.
		if(!playerInput)
			return 0;
		
		return instance.axisData[(int)axis];
	}
	
	public static void SetAxis(VirtualInput.Axis axis, float value)
	{
		instance.axisData[(int)axis] = value;
	}
	
	public static bool GetButton(VirtualInput.Button button)
	{
		return instance.buttonData[(int)button];
	}
	
	public static bool GetButtonDown(VirtualInput.Button button)
	{
		return instance.buttonDownData[(int)button];
	}
	
	public static void SetButton(VirtualInput.Button button, bool value)
	{
		instance.buttonData[(int)button] = value;
	}

	public static void SetButtonDown(VirtualInput.Button button, bool value)
	{
		instance.buttonDownData[(int)button] = value;
	}
}

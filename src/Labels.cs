/*
 * Holds static string fields giving display names for accelerometer, buttons and steering.
 */
using UnityEngine;

public class Labels : MonoBehaviour {

	public static string ACCELEROMETER = "Accelerometer";
	public static string BUTTONS = "Buttons";
	public static string STEER = "Steer";
	
}

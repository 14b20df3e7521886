/*
 * Holds static string fields naming settings such as music, sounds, accelerometer, buttons,
 * virtual input and sharing, used as shared identifiers.
 */
using UnityEngine;

public class GameParameters {

	public static string FIRSTRUN = "FirstRun";
	public static string SENSIVITY = "Accelerometer sensivity";
	public static string MUSIC = "Music";
	public static string SOUNDS = "Sounds";
	public static string ACCEL = "Accelerometer";
	public static string BUTTONS = "ButtonsLeftRight";
	public static string VIRTUALINPUT = "VirtualInput";
	public static string SHARE = "Share on Facebook";

}

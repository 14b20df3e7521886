/*
 * Holds the Animator.StringToHash values of four animator parameter names; each field stays 0
 * until InitHash is called.
 */
using UnityEngine;

/// <summary>
/// Hashes of the character animator's parameters.
/// </summary>
public class AnimHashIDs : MonoBehaviour {

	public int waterLevel;
	public int grounded;
	public int mouseX;
	public int axisY;

	public void InitHash() {
		waterLevel = Animator.StringToHash("WaterLevel");
		grounded = Animator.StringToHash("Grounded");
		mouseX = Animator.StringToHash("MouseX");
		axisY = Animator.StringToHash("AxisY");
	}
}

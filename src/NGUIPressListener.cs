using UnityEngine;

/// <summary>
/// Tells whether its NGUI widget is held down.
/// </summary>
public class NGUIPressListener : MonoBehaviour {

	public bool pressed { get; private set; }

	void OnPress(bool isPressed) {
		pressed = isPressed;
	}
}

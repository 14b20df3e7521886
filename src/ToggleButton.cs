using UnityEngine;

/// <summary>
/// A ToggleObject that a click flips; the click raises ToggleEvent with this button as the sender.
/// </summary>
public class ToggleButton : ToggleObject {

	void OnClick() {
		Toggle(!toggled);
		OnToggleSwitch();
	}
}

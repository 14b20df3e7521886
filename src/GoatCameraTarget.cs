using UnityEngine;

/// <summary>
/// A clickable clue marker; a click raises ClickEvent with this marker as the sender.
/// </summary>
public class GoatCameraTarget : MonoBehaviour {

	public delegate void ClickEventHandler(object sender);
	public event ClickEventHandler ClickEvent;

	public SpawnType type;
	public string description;

	public bool selected { get; private set; }

	public void Switch(bool state) {
		selected = state;
	}

	void OnClick() {
		if (ClickEvent != null) {
			ClickEvent(this);
		}
	}
}

using UnityEngine;
using Marker3DOptions;

/// <summary>
/// The game's UI: switches its screens and HUD parts by type and fills the HUD labels.
/// </summary>
public class UIManager : MonoBehaviour {

	public ToggleObject[] Screens;
	public UIWidget descriptionPanel;
	public UIButton makeMoveButton;
	public Marker3D clueMarker;

	public UILabel descriptionLabel;
	public UILabel missionLabel;
	public UILabel timerLabel;
	public UILabel healthLabel;
	public UILabel failReasonLabel;
	public UILabel outlawCounterLabel;

	/// <summary>
	/// Turns on the screens of that type and off every other screen; HUD parts (types after
	/// Dashboard) keep their state.
	/// </summary>
	public void ShowScreen(ToggleUIObjectsEnum type) {
		foreach (ToggleObject screen in Screens) {
			if (screen.screenType <= ToggleUIObjectsEnum.Dashboard) {
				screen.Toggle(screen.screenType == type);
			}
		}
		Debug.Log("UIManager > screen " + type);
	}

	public void Switch(ToggleUIObjectsEnum type, bool state) {
		foreach (ToggleObject screen in Screens) {
			if (screen.screenType == type) {
				screen.Toggle(state);
			}
		}
	}

	public void SetDescriptionLabel(string text) {
		descriptionLabel.text = text;
	}

	public void SwitchSteerArrows(bool state) {
		Switch(ToggleUIObjectsEnum.SteerArrows, state);
	}
}

/// <summary>
/// The game's screens (GameHUD to Dashboard, one shown at a time), then the HUD parts switched apart
/// from them (ToggleObject.screenType).
/// </summary>
public enum ToggleUIObjectsEnum {
	GameHUD,
	Briefing,
	Investigation,
	Empty,
	GameOver,
	Dashboard,
	Timer,
	OutlawWarning,
	OutlawCounter,
	SteerArrows,
	CarSelectButton
}

/// <summary>
/// Camera modes; each value indexes GoatCamera.modeOffsets, and a missing entry gives a zero
/// offset.
/// </summary>
public enum GoatCameraMode {
	ClueClose,
	ClueFar,
	Lookout,
	ThirdPersonClose,
	ThirdPersonCloseSwim,
	FrontViewClose,
	investigationCutscene
}

/// <summary>
/// None names no cutscene, so CutsceneManager calls back at once.
/// </summary>
public enum CutsceneType {
	None,
	Intro,
	Accident,
	Outro
}

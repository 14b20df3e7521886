/// <summary>
/// The level state a level starts with (LevelIn.gameType).
/// </summary>
public enum GameType {
	Campaign,
	IntroPreload,
	DayOutroPreload,
	EveningOutroPreload,
	Intro,
	InvestigationRide,
	RescueRide
}

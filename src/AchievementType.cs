/// <summary>
/// Two achievement groups, one for daytime levels and one for evening levels.
/// </summary>
public enum AchievementType {
	DaytimeLevels,
	EveningLevels
}

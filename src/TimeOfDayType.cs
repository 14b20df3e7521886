/// <summary>
/// Keys a TimeOfDay's lighting set through its type field: daytime or evening.
/// </summary>
public enum TimeOfDayType {
	daytime,
	evening
}

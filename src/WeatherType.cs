/// <summary>
/// The kind of Weather that WeatherManager.SetWeather looks up by each Weather's type field.
/// </summary>
public enum WeatherType {
	Clear,
	Rain
}

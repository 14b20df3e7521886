/// <summary>
/// A level never saved reads as 0, not yet available.
/// </summary>
public enum CourseStatus {
	unavailable,
	available,
	complete
}

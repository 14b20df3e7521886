/// <summary>
/// A direction's sign: Positive is 0 and Negative is 1.
/// </summary>
public enum DirectionSign {
	Positive,
	Negative
}

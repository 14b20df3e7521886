/// <summary>
/// Left or right side: left is 0 and right is 1.
/// </summary>
public enum Sides {
	left,
	right
}

/// <summary>
/// Three difficulty settings, ordered from Easy (0) to Hard (2).
/// </summary>
public enum DifficultType {
	Easy,
	Medium,
	Hard
}

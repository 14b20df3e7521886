/// <summary>
/// Kinds of backup the player can call; None until a backup is chosen.
/// </summary>
public enum AnswerType {
	None,
	Boat,
	Helicopter
}

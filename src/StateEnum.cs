/// <summary>
/// What GameRoot shows: the menu, or the running level.
/// </summary>
public enum StateEnum {
	MenuState,
	GameState
}

/// <summary>
/// The value is the scene index of the room; scene 0 is not a room.
/// </summary>
public enum Rooms {
	None,
	ClassA,
	ClassB,
	ClassC
}

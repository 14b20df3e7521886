/// <summary>
/// Keys of the spawn collections and factory areas: the parent types Lifeguard, Target and Deco
/// each have child types, LookoutPoint stands alone, and Jeep and Boat are player vehicles.
/// </summary>
public enum SpawnType {
	Lifeguard,
	Guard,
	Target,
	Victim,
	Deco,
	Debris,
	LookoutPoint,
	Jeep,
	Boat
}

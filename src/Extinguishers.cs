/// <summary>
/// One value for each extinguisher class (EAir, ECarbon, EColdwater, EPowder, EWater).
/// </summary>
public enum Extinguishers {
	Air,
	Carbon,
	Coldwater,
	Powder,
	Water
}

/// <summary>
/// Compared by name with LayerMask.LayerToName, so each name equals its layer's name.
/// </summary>
public enum PhysicLayers {
	Unknown,
	Water,
	Ground
}

/// <summary>
/// None is no item: SpawnAreaDisposable's empty default array holds it.
/// </summary>
public enum Collectables {
	None,
	Shell,
	Starfish
}

using UnityEngine;

public class SpawnCollectionController : MonoBehaviour {

	/// <summary>
	/// A SpawnCollection whose GetSpawns searches its children depth-first.
	/// </summary>
	public SpawnCollection collection;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void GetSpawnsByType(SpawnType type) {

	}
}

/*
 * Routes player and target spawn lookups to two factories. Each Generate method ignores its
 * Transform argument and returns the factory's current spawn of that type. Dispose clears only the
 * first area of the player factory.
 */
using UnityEngine;

public class FactoryController : MonoBehaviour {

	public PlayerFactory playerFactory;
	public SpawnFactory targetFactory;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public Transform GeneratePlayerByType(Transform player, SpawnType type) {
		return playerFactory.GetSpawnByType(type);
	}

	public Transform GenerateTargetByType(Transform target, SpawnType type) {
		return targetFactory.GetSpawnByType(type);
	}

	public void Dispose() {
		playerFactory.Dispose();
	}
}

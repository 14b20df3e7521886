using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps up to maxSpawnAmount AI agents alive, each placed at a random point within radius of
/// spawnCenter; one agent is added per frame.
/// </summary>
public class NavAISpawner : MonoBehaviour {

	public Transform spawnCenter;
	public GameObject[] prefabs;
	public float radius = 30.0f;
	public int maxSpawnAmount = 10;

	protected List<GameObject> _spawned = new List<GameObject>();

	void Update() {
		// Agents destroyed elsewhere free their place.
		_spawned.RemoveAll(agent => agent == null);
		if (spawnCenter == null || prefabs.Length == 0 || _spawned.Count >= maxSpawnAmount) {
			return;
		}
		Vector3 position = spawnCenter.position + new Vector3(Random.Range(-radius, radius), 0, Random.Range(-radius, radius));
		GameObject prefab = prefabs[Random.Range(0, prefabs.Length)];
		_spawned.Add((GameObject)Instantiate(prefab, position, Quaternion.identity));
	}
}

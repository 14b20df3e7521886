using UnityEngine;

/// <summary>
/// The traffic spawner, which can take all its cars off the road at once.
/// </summary>
public class NavAISpawner911 : NavAISpawner {

	public void DespawnAll() {
		foreach (GameObject agent in _spawned) {
			if (agent != null) {
				Destroy(agent);
			}
		}
		_spawned.Clear();
	}
}

/*
 * Spawns a collectable unless its id is already in the saved collected list. In that case it
 * returns a new empty GameObject named after the id and makes it the current spawn.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnAreaDisposable : SpawnArea {

	private List<Transform> _spawedDisposablePool = new List<Transform>();

	public Collectables id;

	public override Transform Spawn(Transform spawn) {
		Collectables[] ids = new Collectables[1];
		ids = PlayerPrefsExt.GetEnumArray<Collectables>(PlayerPrefsExt.PrefKeys.collectedCollectables.ToString(), ids);

		foreach(Collectables c in ids) {
			if(c == id) {
				GameObject g = new GameObject(id.ToString());
				_currentSpawn = g.transform;
				return g.transform;
			}

		}

		Transform spawnInstance = (Transform)Instantiate(spawn);
		spawnInstance.position = transform.position;
		spawnInstance.rotation = transform.rotation;
		spawnInstance.GetComponent<CollectableItem>().id = id;

		// Instances go into this class's own list rather than the base one, so base FastDispose
		// does not clear them.
		_spawedDisposablePool.Add(spawnInstance);
		
		_currentSpawn = spawnInstance;
		
		return spawnInstance;
	}
}

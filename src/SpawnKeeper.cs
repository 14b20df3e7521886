/*
 * Holds SpawnInfo entries and tracks one selected entry, chosen by prefab reference or by type.
 * The first match wins in every lookup, and a failed selection keeps the previous choice.
 */
using UnityEngine;

public class SpawnKeeper : MonoBehaviour {

	public SpawnInfo[] spawns;

	private SpawnInfo _currentSpawn;
	private Transform _currentSpawnPrefab;



	public Transform GetCurrentSpawnPrefab {
		get {
			return _currentSpawnPrefab;
		}
	}

	public SpawnType GetCurrentSpawnType {
		// Throws if read before a successful select, since _currentSpawn starts null.
		get { return _currentSpawn.spawnType; }
	}

	public void SelectSpawnByTransform(Transform spawn) {
		foreach(SpawnInfo info in spawns) {
			if(info.prefab == spawn) {
				_currentSpawnPrefab = info.prefab;
				_currentSpawn = info;
				Debug.Log("Selected spawn : " + _currentSpawnPrefab.name);
				return;
			}
		}

		Debug.Log(name + " can't find spawn : " + spawn.name);
	}

	public void SelectSpawnByType(SpawnType type) {
		foreach(SpawnInfo info in spawns) {
			if(info.spawnType == type) {
				_currentSpawnPrefab = info.prefab;
				_currentSpawn = info;
				Debug.Log("Selected spawn : " + _currentSpawnPrefab.name);
				return;
			}
		}
		
		Debug.LogError(name + " can't find spawn : " + type.ToString());

	}

	public Transform GetSpawnByType(SpawnType type) {
		foreach(SpawnInfo info in spawns) {
			if(info.spawnType == type) {
				return info.prefab;
			}
		}
		
		Debug.LogError(name + " can't find spawn : " + type.ToString());

		// A missing type yields a new empty GameObject's transform instead of null, so callers get
		// a usable object but an extra one is added to the scene.
		return new GameObject("Empty target spawn").transform;
	}

	public void Dispose() {

	}

}

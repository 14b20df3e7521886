/*
 * Looks up and drives the SpawnArea entries in areas by SpawnType. Lookups return the first
 * matching area's current spawn. The Spawn methods instantiate prefabs through matching areas, and
 * the Dispose methods clear or destroy those areas' current spawns. Several paths create a named
 * empty GameObject when nothing matches, which leaves a visible marker in the scene.
 */
using UnityEngine;

public class Factory : MonoBehaviour {

	public AreaInfo[] areas;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public bool IsSpawnTypeExist(SpawnType type) {
		foreach(AreaInfo info in areas) {
			if (info.spawnType == type) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Areas that have not spawned yet are skipped, so a matching type whose area has no current
	/// spawn still logs an error and returns null.
	/// </summary>
	public Transform GetSpawnByType(SpawnType type) {
		foreach(AreaInfo info in areas) {
			if (info.spawnType == type && info.area.GetSpawn != null) {
				return info.area.GetSpawn;
			}	
		}
		Debug.LogError("Spawn " + type.ToString() + " can't be found in factory " + name);
		new GameObject("!!! Empty spawn " + type.ToString() + " from " + name);
		return null;
	}

	/// <summary>
	/// The array grows by one per hit and is empty, not null, when nothing matches.
	/// </summary>
	public Transform[] GetSpawnsByType(SpawnType type) {
		Transform[] spawns = new Transform[0];
		foreach(AreaInfo info in areas) {
			if (info.spawnType == type && info.area.GetSpawn != null) {
				System.Array.Resize(ref spawns, spawns.Length + 1);
				spawns[spawns.Length - 1] = info.area.GetSpawn;
			}	
		}

		if (spawns.Length == 0) {
			new GameObject("!!! Empty spawn " + type.ToString() + " from " + name);
		}

		return spawns;
	}

	public SpawnArea GetSpawnAreaByType(SpawnType type) {
		foreach(AreaInfo info in areas) {
			if (info.spawnType == type) {
				return info.area;
			}	
		}

		return null;
	}

	/// <summary>
	/// Only the first matching area spawns. Null is returned only for a null prefab; with no match,
	/// a new marker transform is returned.
	/// </summary>
	public virtual Transform SpawnByType(Transform spawnObject, SpawnType type) {
		if(spawnObject == null) {
			Debug.LogError("Can't spawn " + type.ToString() + " in factoty " + name);
			return null;
		}

		foreach(AreaInfo info in areas) {
			if (info.spawnType == type) {
				return info.area.Spawn(spawnObject);
			}	
		}
		return new GameObject("!!! Empty spawn " + type.ToString() + " from " + name).transform;
	}

	/// <summary>
	/// Unlike SpawnByType, every matching area spawns its own copy, and the return value is a fresh
	/// marker transform rather than any spawned instance.
	/// </summary>
	public virtual Transform SpawnsByType(Transform spawnObject, SpawnType type) {
		if(spawnObject == null) {
			Debug.LogError("Can't spawn " + type.ToString() + " in factoty " + name);
			return null;
		}
		
		foreach(AreaInfo info in areas) {
			if (info.spawnType == type) {
				info.area.Spawn(spawnObject);
			}	
		}
		return new GameObject("!!! Empty spawn " + type.ToString() + " from " + name).transform;
	}

	public virtual void MultiSpawnsByType(GameObject[] prefabsToSpawn , SpawnType type) {
		if(prefabsToSpawn.Length == 0) {
			Debug.LogError("Can't spawn " + type.ToString() + " in factoty " + name);
			new GameObject("!!! Empty spawn " + type.ToString() + " from " + name);
			return;
		}
		
		foreach(AreaInfo info in areas) {
			if (info.spawnType == type) {
				// A prefab is drawn separately for each matching area; integer Random.Range
				// excludes the upper bound, so with three prefabs the index is 0, 1 or 2.
				Transform spawnObject = prefabsToSpawn[Random.Range(0,prefabsToSpawn.Length)].transform;
				info.area.Spawn(spawnObject);
			}	
		}
	}

	public System.Collections.Generic.List<SpawnType> GetAvailableAreaTypes() {
		System.Collections.Generic.List<SpawnType> types = new System.Collections.Generic.List<SpawnType>();
		foreach(AreaInfo info in areas) {
			types.Add(info.spawnType);
		}
		return types;
	}


	public void DisposeByType(SpawnType type) {
		foreach(AreaInfo info in areas) {
			if (info.spawnType == type) {
				info.area.DestroySpawn();
			}	
		}
	}


	/// <summary>
	/// This matches by current spawn rather than by type, and FastDispose only drops the reference
	/// without destroying the object.
	/// </summary>
	public void DisposeExactSpawn(Transform spawn) {
		foreach(AreaInfo info in areas) {
			if (info.area.GetSpawn == spawn) {
				info.area.FastDispose();
			}	
		}
	}

	public void Dispose() {
		foreach(AreaInfo info in areas) {
			info.area.FastDispose();
		}
	}
}

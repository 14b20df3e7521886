/*
 * Instantiates a prefab at this object's position and rotation, adds it to a list and keeps the
 * latest instance as the current spawn. FastDispose and SmoothDispose only drop these references,
 * and SmoothDispose first adds VanishingBehavior to renderers throughout the hierarchy. Only
 * DestroySpawn destroys the current object.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnArea : MonoBehaviour {

	protected Transform _currentSpawn;
	private List<Transform> _spawedPool = new List<Transform>();

	public virtual Transform Spawn(Transform spawn) {
		Transform spawnInstance = (Transform)Instantiate(spawn);
		spawnInstance.position = transform.position;
		spawnInstance.rotation = transform.rotation;
		
		_spawedPool.Add(spawnInstance);
		
		_currentSpawn = spawnInstance;
		
		return spawnInstance;
	}
	
	public Transform GetSpawn {
		get {
			return _currentSpawn;
		}
	}

	public List<Transform> GetSpawns {
		get {
			return _spawedPool;
		}
	}
	
	public void FastDispose() {
		if(_currentSpawn != null) {
			// When no current spawn is set, nothing is reset, so the list keeps its entries.
			_spawedPool = null;
			_spawedPool = new List<Transform>();
			_currentSpawn = null;
		}
	}
	
	public void SmoothDispose() {
		AddDisposeEffect(_currentSpawn);
		
		_spawedPool = null;
		_spawedPool = new List<Transform>();
		
		_currentSpawn = null;
	}
	
	private void AddDisposeEffect(Transform spawn) {
		if(spawn != null) {
			for(int i = 0; i < spawn.childCount; i ++) {
				Transform child = spawn.GetChild(i);
				if(child.GetComponent<Renderer>() != null) {
					child.gameObject.AddComponent<VanishingBehavior>();
					child.GetComponent<VanishingBehavior>().Init();
				}
				if(child.childCount > 0) {
					AddDisposeEffect(child);
				}
			}
		}
	}

	public virtual void DestroySpawn() {
		if(_currentSpawn != null) {
			Destroy(_currentSpawn.gameObject);
			_currentSpawn = null;
		}
	}
}

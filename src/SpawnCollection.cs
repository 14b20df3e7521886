/*
 * Forms a tree of prefab groups keyed by SpawnType. GetSpawns returns this node's prefabs on a
 * type match. Otherwise it searches the children depth-first, returns the first non-null result
 * and records the direct child that led there. GetChildTypes lists the types beneath a node.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnCollection : MonoBehaviour {

	public SpawnType type;
	public GameObject[] prefabs;

	public SpawnCollection[] childCollection;

	public SpawnCollection lastRequestedCollection {
		get;
		private set;
	}

	public GameObject[] GetSpawns(SpawnType requestedType) {
		if(requestedType == type) {
			return prefabs;
		} else {
			if(childCollection.Length > 0) {
				// Each child is recorded as it is tried and reset on a miss, so
				// lastRequestedCollection is null after a failed search.
				lastRequestedCollection = null;
				GameObject[] returnSpawns = null;
				foreach(SpawnCollection spawnCollection in childCollection) {
					lastRequestedCollection = spawnCollection;
					returnSpawns = lastRequestedCollection.GetSpawns(requestedType);
					if(returnSpawns != null) {
						break;
					} else {
						lastRequestedCollection = null;
						continue;
					}
				}
				return returnSpawns;
			} else {
				return null;
			}
		}
	}

	/// <summary>
	/// The root's own type is never compared. For R → A → B → C, R.GetChildTypes(A) returns [B, C],
	/// and a type found nowhere gives an empty list.
	/// </summary>
	public List<SpawnType> GetChildTypes(SpawnType parentType) {
		List<SpawnType> types = new List<SpawnType>();
		if(childCollection.Length > 0) {
			foreach(SpawnCollection collection in childCollection) {
				List<SpawnType> list = new List<SpawnType>();
				if(collection.type == parentType) {
					foreach(SpawnCollection collectionChild in collection.childCollection) {
						types.Add(collectionChild.type);
						list = collectionChild.GetChildTypes();
						types.AddRange(list);
					}
					return types;
				}
				types.AddRange(collection.GetChildTypes(parentType));
			}
		}
		return types;
	}

	public List<SpawnType> GetChildTypes() {
		List<SpawnType> types = new List<SpawnType>();
		if(childCollection.Length > 0) {
			foreach(SpawnCollection collection in childCollection) {
				types.Add(collection.type);
				types.AddRange(collection.GetChildTypes());

			}
		}
		return types;
	}

	private GameObject[] GetChildSpawns(SpawnType type)  {

		if(childCollection.Length > 0) {
			lastRequestedCollection = null;
			GameObject[] returnSpawns = null;
			foreach(SpawnCollection spawnCollection in childCollection) {
				lastRequestedCollection = spawnCollection;
				returnSpawns = lastRequestedCollection.GetSpawns(type);
				if(returnSpawns != null) {
					break;
				} else {
					lastRequestedCollection = null;
					continue;
				}
			}
			return returnSpawns;
		} else {
			return null;
		}
	}
}

/*
 * Serializable entry tying an id, name and SpawnType to one prefab.
 */
using UnityEngine;

[System.Serializable]
public class SpawnInfo {

	public int id;
	public string name;
	public SpawnType spawnType;
	public Transform prefab;

}

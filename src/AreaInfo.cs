/*
 * Serializable pair linking a SpawnType to the SpawnArea that handles it.
 */
using UnityEngine;

[System.Serializable]
public class AreaInfo {

	public SpawnType spawnType;
	public SpawnArea area;

}

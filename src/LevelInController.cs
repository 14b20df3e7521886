/*
 * Holds every configured LevelIn and the one chosen as current. It forwards spawn prefab and
 * child-type queries to mainSpawnsCollection. SetCurrentLevel must find a matching id before
 * GetCurrentLevel or Dispose can rely on a level.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding;

public class LevelInController : MonoBehaviour 
{
	public LevelIn[] levels;
	public SpawnCollection mainSpawnsCollection;

	private LevelIn _currentLevel;

	void Start () 
	{
	}

	void Update () 
	{
	}

	public void SetCurrentLevel(int id)
	{
		// The first level whose info.id matches wins. An unknown id leaves the previous selection
		// in place.
		foreach(LevelIn l in levels)
		{
			if(l.info.id == id)
			{
				_currentLevel = l;
				return;
			}
		}
	}

	public GameObject[] GetPrefabsByType(SpawnType type)
	{
		return mainSpawnsCollection.GetSpawns(type);
	}

	public List<SpawnType> GetChildTypesOf(SpawnType parentType)
	{
		return mainSpawnsCollection.GetChildTypes(parentType);
	}

	public LevelIn GetCurrentLevel()
	{
		return _currentLevel;
	}

	public void Dispose()
	{
		_currentLevel.Dispose();
	}
}

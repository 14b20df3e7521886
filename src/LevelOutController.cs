/*
 * Holds the scene data of every level and passes spawn requests to the selected level's factory.
 * SelectLevel must succeed before any other call, since they all read _currentLevel; it also sets
 * the lighting and fog for the level's time of day. Parent-type calls turn a type into its child
 * types through LevelInController and keep only those the factory lists as available areas.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelOutController : MonoBehaviour
{
    public LevelInController levelInput;
    public LevelOut[] levels;
    public NavAISpawner pedestrianSpawner;
    public NavAISpawner911 carSpawner;

    public TimeOfDay[] timeOfDay;

    private LevelOut _currentLevel;

    /// <summary>
    /// A linear search by id where the first match wins; false leaves _currentLevel unchanged.
    /// </summary>
    public bool SelectLevel(LevelInfo info)
    {
        foreach(LevelOut level in levels)
        {
            if (level.info.id == info.id)
            {
                _currentLevel = level;
                SelectTimeOfDay(_currentLevel.info.id);
                return true;
            }
        }
        return false;
    }

    public Transform GenerateSpawnByType(Transform spawn, SpawnType type)
    {
        return _currentLevel.factory.SpawnByType(spawn, type);
    }

    /// <summary>
    /// Spawns prefabs for each child type only if the factory has an area of that type. The break
    /// stops at the first matching area, so a type listed twice among the areas is spawned once.
    /// </summary>
    public void GenerateSpawnsByParentType(SpawnType type)
    {
        List<SpawnType> childTypes = levelInput.GetChildTypesOf(type);
        List<SpawnType> availableAreas = _currentLevel.factory.GetAvailableAreaTypes();

        foreach(SpawnType child in childTypes)
        {
            foreach(SpawnType area in availableAreas)
            {
                if(area == child)
                {
                    GameObject[] prefabs = levelInput.GetPrefabsByType(child);
                    _currentLevel.factory.MultiSpawnsByType(prefabs, child);
                    break;
                }
            }
        }
    }

    public void GenerateSpawnsByType(SpawnType type)
    {
        GameObject[] prefabs = levelInput.GetPrefabsByType(type);
        _currentLevel.factory.MultiSpawnsByType(prefabs, type);
    }

    /// <summary>
    /// Joins the spawns of each available child type, in the order LevelInController returns the
    /// types. Example: children A with 2 spawns and B with 3 give a 5-element array, A at indexes
    /// 0-1 and B at 2-4. With no match the result is an empty array, not null.
    /// </summary>
    public Transform[] GetSpawnsByParentType(SpawnType type)
    {
        List<SpawnType> childTypes = levelInput.GetChildTypesOf(type);
        List<SpawnType> availableAreas = _currentLevel.factory.GetAvailableAreaTypes();

        Transform[] spawns = new Transform[0];
        foreach(SpawnType child in childTypes)
        {
            foreach(SpawnType area in availableAreas)
            {
                if(area == child)
                {
                    Transform[] children = new Transform[0];
                    // The old length, which is where this type's spawns are copied after the
                    // resize.
                    int indexer = spawns.Length;
                    children = _currentLevel.factory.GetSpawnsByType(child);
                    System.Array.Resize(ref spawns, spawns.Length + children.Length);
                    System.Array.Copy(children, 0, spawns, indexer, children.Length);
                    break;
                }
            }
        }

        return spawns;
    }

    public Transform GetSpawnByType(SpawnType type)
    {
        return _currentLevel.factory.GetSpawnByType(type);
    }

    public LevelOut GetCurrentLevel
    {
        get
        {
            return _currentLevel;
        }
    }

    public void DisposeSpawn(Transform spawn)
    {
        _currentLevel.factory.DisposeExactSpawn(spawn);
    }

    /// <summary>
    /// Example: ids 3, 199 and 299 are daytime, ids 8 and 399 are evening, and id 12 falls through
    /// to daytime.
    /// </summary>
    void SelectTimeOfDay(int levelId)
    {
        TimeOfDayType type = TimeOfDayType.daytime;

        if (levelId >= 0 && levelId <= 5 || levelId == 199 || levelId == 299)
        {
            type = TimeOfDayType.daytime;
        }
        else
        if(levelId >= 6 && levelId <= 11 || levelId == 399)
        {
            type = TimeOfDayType.evening;
        }
        else
        {
            type = TimeOfDayType.daytime;
        }

        // The matching entry's light is switched on and every other entry's light off, so the
        // previous time of day's light goes out wherever it stands in the list. If nothing
        // matches, every light listed ends up off.
        foreach (TimeOfDay timeOfDay in timeOfDay)
        {
            if (timeOfDay.type == type)
            {
                RenderSettings.ambientSkyColor = timeOfDay.skyColor;
                RenderSettings.ambientEquatorColor = timeOfDay.equatorColor;
                RenderSettings.ambientGroundColor = timeOfDay.groundColor;

                RenderSettings.fogColor = timeOfDay.fogColor;
                RenderSettings.skybox = timeOfDay.skyBox;

                timeOfDay.directionalLight.gameObject.SetActive(true);
                continue;
            }
            else
            {
                timeOfDay.directionalLight.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Needs a selected level; it disposes that level's factory.
    /// </summary>
    public void Dispose()
    {
        _currentLevel.factory.Dispose();
    }
}

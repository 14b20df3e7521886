/*
 * Serializable holder tying level info to player and target spawn objects.
 */
using UnityEngine;

[System.Serializable()]
public class LevelPrefs {
    public LevelInfo info;

    public GameObject PlayerSpawnPoint;
    public GameObject TargetSpawnPoint;
}

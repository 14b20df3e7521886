using UnityEngine;

/// <summary>
/// What a clue marker shows for the spawn it sits on.
/// </summary>
public class ClueInfo : MonoBehaviour {

	public SpawnType type;
	public string description;
}

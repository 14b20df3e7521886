using UnityEngine;

/// <summary>
/// Links a showroom car to the player prefab it stands for.
/// </summary>
public class CarStats : MonoBehaviour {

	public Transform original;

	public Transform GetOriginal {
		get { return original; }
	}
}

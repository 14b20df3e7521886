using UnityEngine;

/// <summary>
/// Marks an object that collects a Destroyable it hits instead of damaging it.
/// </summary>
public class Collector : MonoBehaviour {
}

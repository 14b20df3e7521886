using UnityEngine;

/// <summary>
/// Marks a vehicle that damages what it hits; the ride cutscenes walk its driver to driverDoor.
/// </summary>
public class Truck : MonoBehaviour {

	public Transform driverDoor;
	public GameObject driver;
}

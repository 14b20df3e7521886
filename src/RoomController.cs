using UnityEngine;

/// <summary>
/// Placeholder with no behaviour yet.
/// </summary>
public class RoomController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

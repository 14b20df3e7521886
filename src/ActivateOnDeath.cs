using UnityEngine;

/// <summary>
/// Both methods are empty, so adding this component changes no behaviour.
/// </summary>
public class ActivateOnDeath : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}

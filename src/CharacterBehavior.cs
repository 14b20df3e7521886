using UnityEngine;

/// <summary>
/// Adding this component changes nothing: both Unity callbacks are empty.
/// </summary>
public class CharacterBehavior : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}

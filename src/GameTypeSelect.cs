/*
 * A Unity component whose empty Start and Update give it no runtime behaviour.
 */
using UnityEngine;

public class GameTypeSelect : MonoBehaviour {

	void Start () {
	}

	void Update () {

	}
}

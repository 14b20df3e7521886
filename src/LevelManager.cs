/*
 * Holds an inspector-set array of level settings; Start and Update are empty.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	public LevelPrefs[] levels;

	private void Start (){
	}

	private void Update () {
		
	}
}

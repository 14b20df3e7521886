using UnityEngine;

public class SceneLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		// Clicking always returns to the menu state, whatever scene this sits in.
		GameRoot.SetStateByType(StateEnum.MenuState);
	}
}

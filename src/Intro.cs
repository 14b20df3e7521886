/*
 * Plays the level's intro cutscene. The constructor shows an empty screen, moves the NJG minimap
 * under the first UI screen and hides it, hides the target and main camera, then instantiates and
 * plays the cutscene. Any mouse press or touch during UpdateState skips it. When the cutscene
 * finishes, the handler destroys it, restores the camera and target, marks the level complete,
 * sets the first-start flag and switches the root to the menu state.
 */
using UnityEngine;
using CinemaDirector;


public class Intro : LevelState {	

	Camera _mainCamera;
	GameObject _cutscene;
    bool _cutsceneComplete;

	public Intro (GameManager input) {
        _mainCamera = Camera.main;
        input.ShowEmptyScreen();
        SetupMinimap(input);
        SetupCutscene(input);
        Debug.Log("Preload > Level: " + input.levelInController.GetCurrentLevel().info.id + " loaded");
	}
	public override void Init () {
		base.Init();
	}

	public override LevelState UpdateState (GameManager input) {

 		// This is checked every frame, so holding a press calls Skip repeatedly.
 		if (Input.GetMouseButton(0) || Input.touchCount > 0) {
            _cutscene.GetComponent<Cutscene>().Skip();
        }
		return this;
	}
	
    void SetupMinimap (GameManager input) {        
        input.minimap = NJGMap.instance.transform;
        input.minimap.parent = input.uiManager.Screens[0].stateOn.transform;        
        input.minimap.gameObject.SetActive(false);
    }
    void SetupCutscene(GameManager input) {
        input.target.gameObject.SetActive(false);
        _mainCamera.gameObject.SetActive(false);
		_cutscene = GameObject.Instantiate(input.levelInController.GetCurrentLevel().cutscene.gameObject) as GameObject;
        _cutscene.GetComponent<Cutscene>().Play();
		_cutscene.GetComponent<Cutscene>().CutsceneFinished += this.HandleCutsceneFinished;
    }
    void HandleCutsceneFinished (object sender, CutsceneEventArgs e) {			
        GameObject.Destroy(_cutscene);
		_cutsceneComplete = true;
        _mainCamera.gameObject.SetActive(true);
		GameRoot.instance.game.target.gameObject.SetActive(true);

        SaveLoader.SaveLevelStatus(GameRoot.instance.game.levelInController.GetCurrentLevel().info.id, CourseStatus.complete);
		PlayerPrefsExt.SetBool(PlayerPrefsExt.PrefKeys.firstStart, true);
		GameRoot.SetStateByType(StateEnum.MenuState);
	}
		
	protected override void Dispose () {

	}
}

using UnityEngine;

/// <summary>
/// The one root of the rescue game: holds its services and switches between the menu and the
/// running level.
/// </summary>
public class GameRoot : MonoBehaviour {

	public static GameRoot instance;

	public GameManager game;
	public SoundManager sound;
	public AdsManager ads;
	public GameObject menu;

	public static GameManager Game {
		get { return instance.game; }
	}

	public static SoundManager Sound {
		get { return instance.sound; }
	}

	public static AdsManager Ads {
		get { return instance.ads; }
	}

	void Awake () {
		instance = this;
	}

	void Start () {
		SetStateByType(StateEnum.MenuState);
	}

	/// <summary>
	/// MenuState shows the menu and stops the level's states; GameState hides the menu and starts
	/// the current level.
	/// </summary>
	public static void SetStateByType (StateEnum state) {
		instance.menu.SetActive(state == StateEnum.MenuState);
		if (state == StateEnum.MenuState) {
			instance.game.StopLevel();
		}
		else {
			instance.game.StartLevel();
		}
		Debug.Log("GameRoot > state: " + state);
	}

	/// <summary>
	/// What a menu level button calls.
	/// </summary>
	public void StartLevel (int id) {
		game.levelInController.SetCurrentLevel(id);
		SetStateByType(StateEnum.GameState);
	}
}

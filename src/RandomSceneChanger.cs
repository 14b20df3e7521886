using UnityEngine;

public class RandomSceneChanger : MonoBehaviour {

    public int scenesRange;

	// Use this for initialization
	void Start () {
	
	}

    void OnClick()
    {
        // The integer Range excludes its maximum, so scenesRange 4 gives 1, 2 or 3. The scene
        // index doubles as the Rooms value whose name is stored.
        int sceneIndex = Random.Range(1, scenesRange);
        string value = System.Enum.GetName(typeof(Rooms), sceneIndex);
        PlayerPrefs.SetString(Param.ROOM, value);
        Application.LoadLevel(sceneIndex);
    }
}

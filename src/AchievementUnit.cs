/*
 * Tracks local progress toward one achievement and stores only a completed flag in PlayerPrefsExt
 * under linkedPrefKey. Step counts up and saves once progress reaches count. Load restores
 * progress as either count or zero, so partial progress does not survive a reload.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AchievementUnit : MonoBehaviour {

	public void Step() {
		progress ++;
		if(complete) {
			Save();
		}
	}

	public void Reset() {
		progress = 0;
		// Load overwrites the zero just set, so Reset brings back the saved state: a saved
		// complete flag returns progress to count.
		Load();
	}

	public void DoComplete() {
		progress = count;
		Save();
	}



	public bool complete {
		get { return progress >= count; }
	}

	public string id {
		// Only AndroidIDFree is used as the id; the iOS and Pro identifiers are not read anywhere
		// in this code.
		get { return AndroidIDFree; }
	}

	public int progress {
		get; private set;
	}

	public void Load() {
		bool isComplete = PlayerPrefsExt.GetBool(linkedPrefKey, false);
		if(isComplete) {
			progress = count;
		} else {
			progress = 0;
		}

		Debug.Log("Achievement > " + type + " is " + (isComplete ? "complete" : "uncomplete"));
	}

	public void Save() {
		PlayerPrefsExt.SetBool(linkedPrefKey, complete);
	}

	public string displayName;
	public AchievementType type;
	public int count;
	public PlayerPrefsExt.PrefKeys linkedPrefKey;
	public GameObject scoringObject;


	public string iOSIDFree = string.Empty;
	public string iOSIDPro = string.Empty;

	public string AndroidIDFree = string.Empty;
	public string AndroidIDPro = string.Empty;
}

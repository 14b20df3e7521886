// Stands in for an ads SDK, which is not rebuilt: it shows nothing, logs, and calls back.
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour {
	public void ShowMissionStartAds() {
		Debug.Log("Ads > mission start ad skipped");
	}

	public void ShowMissionEndAds(Action callback) {
		Debug.Log("Ads > mission end ad skipped");
		if (callback != null) callback();
	}
}

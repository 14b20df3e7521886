/*
 * At Awake, shows or hides its GameObject depending on the running platform.
 */
using UnityEngine;

public class PlatformSpecific : MonoBehaviour {

	void Awake () {
		if (Application.platform == platform) 
			gameObject.SetActive(show);
		else
			gameObject.SetActive(!show);
	}

	public RuntimePlatform platform;
	public bool show = true;
}

/*
 * Sets its own GameObject active each time this component is enabled.
 */
using UnityEngine;

public class HideInPro : MonoBehaviour {
	
	void OnEnable () {
		gameObject.SetActive(true);
	}
}

/*
 * Deactivates its own GameObject each time this component is enabled.
 */
using UnityEngine;

public class HideInFree : MonoBehaviour {
	void OnEnable () {
		gameObject.SetActive(false);
	}
}

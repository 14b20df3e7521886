using UnityEngine;

/// <summary>
/// Keeps the minimap camera height units above its target, looking down.
/// </summary>
public class MinimapCamera : MonoBehaviour {

	public static MinimapCamera instance;

	public Transform target;
	public float height = 100.0f;

	void Awake() {
		instance = this;
	}

	void LateUpdate() {
		if (target != null) {
			transform.position = target.position + Vector3.up * height;
			transform.rotation = Quaternion.Euler(90, 0, 0);
		}
	}
}

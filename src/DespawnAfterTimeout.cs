using UnityEngine;

public class DespawnAfterTimeout : MonoBehaviour {

	public float despawnTimeout = 5f;

	// Use this for initialization
	void Start () {
		// Destruction is scheduled once at Start; changing despawnTimeout later has no effect.
		Destroy(gameObject, despawnTimeout);
	}
}

using UnityEngine;

/// <summary>
/// Destroys its object once its AudioSource has stopped playing.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class DestroyAfterPlayback : MonoBehaviour {

	void Update() {
		if (!GetComponent<AudioSource>().isPlaying) {
			Destroy(gameObject);
		}
	}
}

/*
 * Each time the object is enabled, one material slot of a renderer is swapped for a random pick
 * from a list. An unassigned renderer is looked up on this object, then its children. Any failure
 * deactivates the object and logs an error.
 */
using UnityEngine;

public class RandomizeMaterial : MonoBehaviour {

	public Renderer targetRenderer;
	public Material[] materials;
	public int materialIndex;

	private Material[] rendererMaterials;

	// Use this for initialization
	void OnEnable () {
		RandomizeMaterialNow();
	}

	void RandomizeMaterialNow() {
		if (materials.Length == 0) return;

		if (targetRenderer == null) {
			targetRenderer = GetComponent<Renderer>();
			if (targetRenderer == null) {
				targetRenderer = GetComponentInChildren<Renderer>();
			}
		}
		if (targetRenderer == null) {
			gameObject.SetActive(false);
			Debug.LogError("RandomizeMaterial > renderer not found");
			return;
		}

		rendererMaterials = targetRenderer.materials;
		if (rendererMaterials.Length <= materialIndex) {
			gameObject.SetActive(false);
			Debug.LogError("RandomizeMaterial > material index #"+materialIndex+" not found");
			return;
		}

		// The integer Random.Range excludes its maximum, so with three materials the pick is index
		// 0, 1 or 2.
		rendererMaterials[materialIndex] = materials[Random.Range(0, materials.Length)];
		targetRenderer.materials = rendererMaterials;
	}

	void OnDisable() {
		rendererMaterials = null;
	}


}

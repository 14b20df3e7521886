using UnityEngine;

public class SpawnFactory : Factory {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hides Factory.Dispose and clears only the first area.
	/// </summary>
	public void Dispose() {
		areas[0].area.FastDispose();
	}
}

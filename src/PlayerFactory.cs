using UnityEngine;

public class PlayerFactory : Factory {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// This hides Factory.Dispose rather than overriding it. It clears only the first area, and
	/// calls through a Factory reference still run the base method.
	/// </summary>
	public void Dispose() {
		areas[0].area.FastDispose();
	}
}

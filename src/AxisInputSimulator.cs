using UnityEngine;

public class AxisInputSimulator : MonoBehaviour {
	/// <summary>
	/// Picks which case GetSimulatedInput runs; defaults to left.
	/// </summary>
	public Sides side = Sides.left;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void GetSimulatedInput () {
		switch (side) {
			case Sides.left:
				
				break;
			case Sides.right:

				break;
		}
	}
}

using UnityEngine;

/// <summary>
/// Movement input and health of the player. Hard impacts cost health like Destroyable's hit
/// points: the damage is the relative impact speed.
/// </summary>
public class Player : MonoBehaviour {

	public Vector2 movement;
	public float health = 100.0f;
	// Impacts slower than this are no damage, e.g. landing or brushing a wall.
	public float hardImpact = 5.0f;

	void OnCollisionEnter(Collision collision) {
		float impact = collision.relativeVelocity.magnitude;
		if (impact >= hardImpact) {
			health = Mathf.Max(0, health - impact);
		}
	}
}

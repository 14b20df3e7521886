/*
 * Lets callers set the playback speed of the driver's Animator.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class DriverBehavior : MonoBehaviour {

	public void SetSpeed(float speed) {
		GetComponent<Animator>().speed = speed;
	}
}

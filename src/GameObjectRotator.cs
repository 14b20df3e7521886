/*
 * Spins the object around axis at speed degrees per second in rotationSpace.
 */
using UnityEngine;

public class GameObjectRotator : MonoBehaviour
{
	public float speed = 1;
	public Vector3 axis = Vector3.forward;
	public Space rotationSpace = Space.Self;

	private void Update()
	{
		transform.Rotate(axis, speed * Time.deltaTime, rotationSpace);
	}
}

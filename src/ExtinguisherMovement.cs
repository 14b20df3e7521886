/*
 * Moves the Extinguisher to where the mouse points and sprays while the left button is held. Each
 * physics step it casts a ray from the main camera through the cursor, up to 100 units. On a hit
 * it places this object at the hit point plus positionOffset, turns it to the camera's rotation
 * plus rotationOffset, activates steam and plays sound 1. When the button is up, it deactivates
 * steam and stops the sound.
 */
using UnityEngine;

public class ExtinguisherMovement : MonoBehaviour
{
	public Extinguisher steam;

	public Vector3 positionOffset;
	public Vector3 rotationOffset;

	private Ray _pointingRay;
	private RaycastHit _pointingHit;

	private Vector3 _hitPoint;

	private SoundPlayer _soundPlayer;

	// Use this for initialization
	void Start ()
	{
		_soundPlayer = GetComponent<SoundPlayer> ();
	}
	
	void FixedUpdate ()
	{
		if(Input.GetMouseButton(0))
		{
			_pointingRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			// While the button is held and the ray hits nothing, neither Shoot nor StopShoot runs,
			// so the last state stays.
			if(Physics.Raycast(_pointingRay, out _pointingHit, 100) && _pointingHit.collider != null)
			{
				_hitPoint = _pointingHit.point;

				SetPosition(_hitPoint);

				SetRotation(Camera.main.transform.rotation.eulerAngles);
				Shoot();
			}
		}
		else
		{
			StopShoot();
		}
	}

	void SetPosition(Vector3 newPosition)
	{
		transform.position = newPosition;
		transform.position = new Vector3(transform.position.x + positionOffset.x, transform.position.y + positionOffset.y, transform.position.z + positionOffset.z);
	}

	void SetRotation(Vector3 newRotation)
	{
		transform.rotation = Quaternion.Euler (newRotation);
		transform.rotation = Quaternion.Euler (new Vector3 (transform.rotation.eulerAngles.x + rotationOffset.x, transform.rotation.eulerAngles.y + rotationOffset.y, transform.rotation.eulerAngles.z + rotationOffset.z));
	}

	void Shoot()
	{
		steam.Activate ();
		_soundPlayer.PlaySound (1);
	}

	void StopShoot()
	{
		steam.Deactivate ();
		_soundPlayer.Stop ();
	}
}

using UnityEngine;

/// <summary>
/// Sits on the main camera's parent and follows its target with the offset of the current mode,
/// turned with the target's heading; a mouse drag turns it around the target.
/// </summary>
public class GoatCamera : MonoBehaviour {

	public Transform target;
	public GoatCameraMode mode;
	public bool smoothCamera;
	public bool returnOnEndDrag;
	public bool limitRotation;

	// One offset per GoatCameraMode value, in the target's heading frame (z ahead, y up).
	public Vector3[] modeOffsets = new Vector3[0];
	public float smoothSpeed = 5.0f;
	public float dragSpeed = 0.5f;
	public float maxAngle = 60.0f;

	private float _angle;
	private float _savedAngle;
	private bool _dragging;
	private Vector3 _lastMouse;

	void LateUpdate () {
		Drag();
		if (target == null) {
			return;
		}
		Vector3 offset = (int)mode < modeOffsets.Length ? modeOffsets[(int)mode] : Vector3.zero;
		Vector3 position = target.position + Quaternion.Euler(0, target.eulerAngles.y + _angle, 0) * offset;
		transform.position = smoothCamera ? Vector3.Lerp(transform.position, position, smoothSpeed * Time.deltaTime) : position;
		transform.LookAt(target);
	}

	void Drag () {
		if (Input.GetMouseButton(0)) {
			if (_dragging) {
				_angle += (Input.mousePosition.x - _lastMouse.x) * dragSpeed;
				if (limitRotation) {
					_angle = Mathf.Clamp(_angle, -maxAngle, maxAngle);
				}
			}
			_dragging = true;
			_lastMouse = Input.mousePosition;
		}
		else if (_dragging) {
			_dragging = false;
			if (returnOnEndDrag) {
				_angle = _savedAngle;
			}
		}
	}

	public void SaveOffset () {
		_savedAngle = _angle;
	}

	public void RestoreAngleOffset () {
		_angle = _savedAngle;
	}
}

// Stands in for Unity's Rigidbody: a point mass moved once per physics step by gravity, forces,
// drag and its velocities; MovePosition / MoveRotation take effect at the next step.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		Vector3 _velocity, _angularVelocity;
		[NonSerialized] Vector3 _accel, _dv, _angAccel, _dw, _movePos;
		[NonSerialized] Quaternion _moveRot;
		[NonSerialized] bool _moving, _rotating, _sleeping;

		public Vector3 velocity { get { return _velocity; } set { _velocity = value; _sleeping = false; } }
		public Vector3 angularVelocity { get { return _angularVelocity; } set { _angularVelocity = value; _sleeping = false; } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			float m = mass > 0 ? mass : 1;
			switch (mode)
			{
				case ForceMode.Force: _accel += force / m; break;
				case ForceMode.Acceleration: _accel += force; break;
				case ForceMode.Impulse: _dv += force / m; break;
				default: _dv += force; break;
			}
			_sleeping = false;
		}

		// The force plus the torque it makes about the body's position (inertia taken as the mass).
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
		{
			AddForce(force, mode);
			Vector3 torque = Vector3.Cross(position - transform.position, force);
			float m = mass > 0 ? mass : 1;
			if (mode == ForceMode.Force) _angAccel += torque / m;
			else if (mode == ForceMode.Acceleration) _angAccel += torque;
			else if (mode == ForceMode.Impulse) _dw += torque / m;
			else _dw += torque;
		}

		public void MovePosition(Vector3 position) { _movePos = position; _moving = true; }
		public void MoveRotation(Quaternion rot) { _moveRot = rot; _rotating = true; }
		/// <summary>
		/// Only this call puts the body to sleep in the stub; Unity also sleeps bodies on its own
		/// once they slow below the sleep threshold.
		/// </summary>
		public void Sleep() { _sleeping = true; _velocity = Vector3.zero; _angularVelocity = Vector3.zero; }
		internal void WakeUp() { _sleeping = false; }

		internal void SetVelocityQuiet(Vector3 v) { _velocity = v; }

		internal void Step(float dt)
		{
			Transform t = transform;
			if (_moving) t.position = _movePos;
			if (_rotating) t.rotation = _moveRot;
			if (!isKinematic && !_sleeping)
			{
				Vector3 v = _velocity + _accel * dt + _dv, w = _angularVelocity + _angAccel * dt + _dw;
				if (useGravity) v += Physics.gravity * dt;
				RigidbodyConstraints c = constraints;
				if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
				if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
				if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
				if ((c & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0;
				if ((c & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0;
				if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0;
				_velocity = v * Mathf.Clamp01(1 - drag * dt);
				// Angular speed has no cap here, unlike Unity, which limits it to
				// maxAngularVelocity.
				_angularVelocity = w * Mathf.Clamp01(1 - angularDrag * dt);
				t.position += _velocity * dt;
				float angle = _angularVelocity.magnitude * dt * Mathf.Rad2Deg;
				if (angle > 0) t.rotation = Quaternion.AngleAxis(angle, _angularVelocity.normalized) * t.rotation;
			}
			_accel = _dv = _angAccel = _dw = Vector3.zero;
			_moving = _rotating = false;
		}
	}
}

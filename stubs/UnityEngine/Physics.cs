// Stands in for Unity's physics: raycasts against collider bounds, a plain rigidbody step,
// trigger / collision messages for overlapping bounds and the legacy particle hits.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	/// <summary>
	/// This class has no members, while Unity's PhysicMaterial carries friction and bounciness
	/// settings.
	/// </summary>
	public class PhysicMaterial : Object
	{
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform
		{
			get { Rigidbody r = rigidbody; return r != null ? r.transform : collider != null ? collider.transform : null; }
		}
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	public class Collision
	{
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform
		{
			get { Rigidbody r = rigidbody; return r != null ? r.transform : collider != null ? collider.transform : null; }
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		// How far a legacy emitter's particles fly before they hit something.
		internal const float ParticleRange = 10f;

		class Pair { public Collider a, b; public bool trigger; public Collision ca, cb; }
		static List<Pair> pairs = new List<Pair>();

		// EngineHost.Reset calls this: clears contacts, gravity, Social and AudioListener state.
		internal static void Reset()
		{
			gravity = new Vector3(0, -9.81f, 0);
			pairs.Clear();
			Social.Reset();
			AudioListener.pause = false;
			AudioListener.volume = 1;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray.origin, ray.direction, out hit, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			RaycastHit[] all = RaycastAll(origin, direction, maxDistance);
			hit = all.Length > 0 ? all[0] : default(RaycastHit);
			return all.Length > 0;
		}
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray.origin, ray.direction, maxDistance); }

		// Hits nearest first; like Unity, a collider the ray starts inside is not hit.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			var hits = new List<RaycastHit>();
			Ray ray = new Ray(origin, direction);
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled) continue;
				// Rays are tested against each collider's axis-aligned bounds, so a sphere or a
				// rotated box is hit where its box would be, while Unity tests the collider's real
				// shape. Layers and masks are not considered.
				Bounds b = c.bounds;
				float d;
				if (b.Contains(origin) || !b.IntersectRay(ray, out d) || d > maxDistance) continue;
				Vector3 p = ray.GetPoint(d), rel = p - b.center, e = b.extents;
				int axis = 0;
				float best = -1;
				for (int i = 0; i < 3; i++)
				{
					float f = e[i] > 0 ? Mathf.Abs(rel[i]) / e[i] : 1;
					if (f > best) { best = f; axis = i; }
				}
				Vector3 n = Vector3.zero;
				n[axis] = Mathf.Sign(rel[axis]);
				hits.Add(new RaycastHit { point = p, normal = n, distance = d, collider = c });
			}
			// The sort gives a fixed nearest-first order, while Unity documents the order of
			// RaycastAll results as undefined.
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits.ToArray();
		}

		internal static void Simulate(float dt)
		{
			Rigidbody[] bodies = Object.FindObjectsOfType<Rigidbody>();
			var start = new Dictionary<Rigidbody, Vector3>(ReferenceEqualityComparer.Instance);
			foreach (Rigidbody rb in bodies)
			{
				start[rb] = rb.transform.position;
				rb.Step(dt);
			}
			var live = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
				if (c.enabled) live.Add(c);
			var now = new List<Pair>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					Rigidbody ra = a.attachedRigidbody, rbb = b.attachedRigidbody;
					if (a.gameObject == b.gameObject || (ra != null && ra == rbb)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					bool dynA = ra != null && !ra.isKinematic, dynB = rbb != null && !rbb.isKinematic;
					if (trigger ? ra == null && rbb == null : !dynA && !dynB) continue;
					// Overlap here is measured between bounding boxes, with a tolerance of 0.001,
					// rather than between the colliders' real shapes.
					Bounds ba = a.bounds, bb = b.bounds;
					Vector3 lo = Vector3.Max(ba.min, bb.min), hi = Vector3.Min(ba.max, bb.max), over = hi - lo;
					if (over.x < -0.001f || over.y < -0.001f || over.z < -0.001f) continue;
					Pair p = Find(a, b) ?? new Pair { a = a, b = b };
					p.trigger = trigger;
					if (!trigger)
					{
						// The way out along each axis is the shorter of the two, not the overlap's extent: a body
						// sunk into a wide floor goes back up, not sideways.
						Vector3 up = bb.max - ba.min, down = ba.max - bb.min, pen = Vector3.Min(up, down);
						int axis = pen.x <= pen.y && pen.x <= pen.z ? 0 : pen.y <= pen.z ? 1 : 2;
						Vector3 n = Vector3.zero;
						n[axis] = up[axis] <= down[axis] ? 1 : -1;
						Vector3 va = Velocity(ra, start, dt), vb = Velocity(rbb, start, dt), point = (lo + hi) * 0.5f;
						p.ca = MakeCollision(a, b, vb - va, n, point);
						p.cb = MakeCollision(b, a, va - vb, -n, point);
						float depth = Mathf.Max(pen[axis], 0);
						if (dynA) Separate(ra, n, dynB ? depth * 0.5f : depth);
						if (dynB) Separate(rbb, -n, dynA ? depth * 0.5f : depth);
					}
					now.Add(p);
				}
			var events = new List<Action>();
			foreach (Pair p in now)
				events.Add(Notify(p, pairs.Contains(p) ? "Stay" : "Enter"));
			foreach (Pair p in pairs)
				if (!now.Contains(p)) events.Add(Notify(p, "Exit"));
			pairs = now;
			// Every Enter, Stay and Exit callback for a step runs only after pairs has been
			// replaced. A pair whose collider has been disabled or destroyed is not in now, so it
			// produces an Exit.
			foreach (Action e in events) e();
			ParticleEmitter.CollideAll();
		}

		static Pair Find(Collider a, Collider b)
		{
			foreach (Pair p in pairs)
				if ((ReferenceEquals(p.a, a) && ReferenceEquals(p.b, b)) || (ReferenceEquals(p.a, b) && ReferenceEquals(p.b, a)))
					return p;
			return null;
		}

		static Vector3 Velocity(Rigidbody rb, Dictionary<Rigidbody, Vector3> start, float dt)
		{
			Vector3 s;
			return rb != null && dt > 0 && start.TryGetValue(rb, out s) ? (rb.transform.position - s) / dt : Vector3.zero;
		}

		static Collision MakeCollision(Collider self, Collider other, Vector3 rel, Vector3 n, Vector3 point)
		{
			var cp = new ContactPoint { point = point, normal = n, thisCollider = self, otherCollider = other };
			return new Collision { collider = other, relativeVelocity = rel, contacts = new[] { cp } };
		}

		static void Separate(Rigidbody rb, Vector3 n, float depth)
		{
			rb.transform.position += n * depth;
			float vn = Vector3.Dot(rb.velocity, n);
			if (vn < 0) rb.SetVelocityQuiet(rb.velocity - n * vn);
		}

		static Action Notify(Pair p, string phase)
		{
			Collider a = p.a, b = p.b;
			if (p.trigger)
				return () => { Send(a, "OnTrigger" + phase, b); Send(b, "OnTrigger" + phase, a); };
			Collision ca = p.ca, cb = p.cb;
			if (phase == "Enter") return () => { Wake(a); Wake(b); Send(a, "OnCollisionEnter", ca); Send(b, "OnCollisionEnter", cb); };
			return () => { Send(a, "OnCollision" + phase, ca); Send(b, "OnCollision" + phase, cb); };
		}

		static void Wake(Collider c)
		{
			Rigidbody rb = c != null ? c.attachedRigidbody : null;
			if (rb != null) rb.WakeUp();
		}

		// To the collider's object and, when it is another object, to its rigidbody's object.
		internal static void Send(Collider c, string message, object arg)
		{
			if (c == null || !c.gameObject.activeInHierarchy) return;
			GameObject go = c.gameObject;
			Rigidbody rb = c.attachedRigidbody;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			if (rb != null && rb.gameObject != go)
				rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}

// Stands in for Unity's colliders: each is an axis-aligned box (its world bounds) built from the
// transform's position, rotation and lossyScale; mesh colliders are unit boxes.
namespace UnityEngine
{
	public class Collider : Component
	{
		bool _enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;

		public bool enabled { get { return _enabled; } set { _enabled = value; } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		// Local centre and the local half sizes along the collider's own axes.
		internal virtual void Shape(Vector3 scale, out Vector3 center, out Vector3 half)
		{
			center = Vector3.zero;
			half = Abs(scale) * 0.5f;
		}

		/// <summary>
		/// This is computed even when the collider is disabled or its object is inactive, where
		/// Unity gives an empty box.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Transform t = transform;
				Quaternion q = t.rotation;
				Vector3 scale = t.lossyScale, c, h;
				Shape(scale, out c, out h);
				Vector3 ext = Abs(q * Vector3.right) * h.x + Abs(q * Vector3.up) * h.y + Abs(q * Vector3.forward) * h.z;
				return new Bounds(t.position + q * c, ext * 2);
			}
		}

		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

		internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void Shape(Vector3 scale, out Vector3 c, out Vector3 half)
		{
			c = Vector3.Scale(center, scale);
			half = Abs(Vector3.Scale(size, scale)) * 0.5f;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override void Shape(Vector3 scale, out Vector3 c, out Vector3 half)
		{
			Vector3 s = Abs(scale);
			c = Vector3.Scale(center, scale);
			half = Vector3.one * radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z));
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override void Shape(Vector3 scale, out Vector3 c, out Vector3 half)
		{
			Vector3 s = Abs(scale);
			c = Vector3.Scale(center, scale);
			float r = radius * Mathf.Max(s[(direction + 1) % 3], s[(direction + 2) % 3]);
			half = Vector3.one * r;
			half[direction] = Mathf.Max(height * s[direction] * 0.5f, r);
		}
	}

	public class MeshCollider : Collider
	{
	}
}

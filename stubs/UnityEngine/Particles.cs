// Stands in for Unity's particles: the legacy ParticleEmitter / ParticleAnimator and the newer
// ParticleSystem. Emitting particles hit the first collider ahead of the emitter.
namespace UnityEngine
{
	public class ParticleEmitter : Behaviour
	{
		public bool emit = true;
		public float minEmission = 50f, maxEmission = 100f;
		public float minSize = 0.1f, maxSize = 0.1f;

		// Each physics step an emitting emitter's particles reach the first collider along its
		// forward (its own hierarchy aside), which gets OnParticleCollision(emitter's GameObject).
		internal static void CollideAll()
		{
			foreach (ParticleEmitter e in Object.FindObjectsOfType<ParticleEmitter>())
			{
				if (e == null || !e.enabled || !e.emit || e.maxEmission <= 0) continue;
				Transform t = e.transform;
				foreach (RaycastHit hit in Physics.RaycastAll(t.position, t.forward, Physics.ParticleRange))
				{
					if (Owns(hit.collider.transform, t)) continue;
					Physics.Send(hit.collider, "OnParticleCollision", e.gameObject);
					break;
				}
			}
		}

		static bool Owns(Transform hit, Transform emitter)
		{
			for (Transform p = emitter; p != null; p = p.parent)
				if (p == hit) return true;
			return false;
		}
	}

	public class ParticleAnimator : Component
	{
		public float damping = 1f;
		public float sizeGrow;
		public Vector3 force { get; set; }
	}

	public class ParticleSystem : Component
	{
		public bool loop = true;
		public float duration = 5f;
		[System.NonSerialized] float _start;
		[System.NonSerialized] bool _playing;

		public bool isPlaying { get { return _playing && (loop || Time.time - _start < duration); } }

		public void Play(bool withChildren = true)
		{
			_start = Time.time;
			_playing = true;
			if (!withChildren) return;
			foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
				if (ps != this) ps.Play(false);
		}
	}
}

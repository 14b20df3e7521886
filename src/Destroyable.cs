/*
 * Base for objects that take damage from Truck collisions or are picked up by a Collector. Each
 * Truck hit subtracts the collision's relative speed from hitPoints and calls the subclass's
 * Destroy once hitPoints reach zero or less. A Collector hit instead adds a fixed 50-point Bonus
 * and raises DestroyEvent. Subclasses build Destroy from SpawnVFX, SpawnSound and
 * NoticeAboutDestruction, using _destroyed so repeat calls do nothing.
 */
using UnityEngine;
using PathologicalGames;

[RequireComponent (typeof(Rigidbody))]
public abstract class Destroyable : MonoBehaviour
{
	public delegate void DestroyEventHandler(Transform sender);
	public event DestroyEventHandler DestroyEvent;

	public bool sleepAtStart;
	public float hitPoints = 10.0f;
	public int points;
	public ScoringObjectType type;

	public GameObject effect;
	public AudioClip sound;

	protected float _inputForce = 0;
	protected bool _destroyed = false;

	void Start()
	{
		_inputForce = 0;
		if(sleepAtStart)
		{
			GetComponent<Rigidbody>().Sleep();
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if(collision.transform.GetComponent<Collector>())
		{
			Collect();
		}
		else if(collision.transform.GetComponent<Truck>())
		{
			_inputForce = collision.relativeVelocity.magnitude;
			// For example, hitPoints 10 hit at relative speed 6 leaves 4; a later hit at 5 gives
			// -1 and destroys.
			hitPoints -= _inputForce;
			if(hitPoints <= 0)
			{
				Destroy ();
			}
		}
	}
	public void Collect()
	{
		ScoringData data = new ScoringData(50, ScoringObjectType.Bonus);
		ScoreController.instance.AddPoints (data);

		if (DestroyEvent != null) {
			DestroyEvent(transform);
		}
	}

	protected void NoticeAboutDestruction()
	{
		if(DestroyEvent != null) {
			DestroyEvent(transform);
		}
	}

	abstract public void ForcedDestroy();
	abstract protected void Destroy ();

	protected virtual void SpawnVFX()
	{
		if(effect != null)
		{
			Transform element = PoolManager.Pools["Effects"].Spawn(effect.transform);
			if(element != null)
			{
				element.position = transform.position;
				element.rotation = transform.rotation;
				Vector3 pos = element.position;
				// The new position takes the element's local x and z, and its world y raised by
				// twice this collider's height.
				pos.Set(element.localPosition.x, element.position.y + GetComponent<Collider>().bounds.size.y * 2, element.localPosition.z);
				element.position = pos;
			}
		}
	}

	protected virtual void SpawnSound()
	{
		if(sound != null)
		{
			// This local shadows the field, so this.sound is the clip.
			GameObject sound = new GameObject("Sound " + this.sound.name);
			// The sound object is parented to this object's parent, not to this object, so
			// destroying this GameObject does not take the sound with it.
			sound.transform.parent = transform.parent;
			sound.transform.position = transform.position;
			
			sound.AddComponent<AudioSource>();
			sound.GetComponent<AudioSource>().clip = this.sound;
			sound.GetComponent<AudioSource>().minDistance = 10f;
			sound.GetComponent<AudioSource>().maxDistance = 50f;
			sound.GetComponent<AudioSource>().Play();
			
			sound.AddComponent<DestroyAfterPlayback>();
		}
	}
}

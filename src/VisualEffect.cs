using UnityEngine;

[System.Serializable]
public class Effect
{
	public float duration;
	public float maxTimeOut;
	
	public virtual void Start(Transform carrier)
	{
	}
	
	public virtual void Stop()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual GameObject SetTarget {
		set {
		}
	}
}

[System.Serializable]
public class SoundEffect : Effect
{
	public AudioClip effect;
	public float volume;
	
	private GameObject _effectObject;
	private AudioSource _effectPlayer;
	
	public override void Start(Transform carrier)
	{
		_effectObject = new GameObject("WeatherSound");
		_effectObject.transform.parent = carrier;
		_effectObject.AddComponent<AudioSource>();
		
		_effectPlayer = _effectObject.GetComponent<AudioSource>();
		
		_effectPlayer.clip = effect;
		_effectPlayer.volume = volume;
		
		// A zero duration means loop until Stop; any other value plays the clip once.
		if (duration == 0) {
		    _effectPlayer.loop = true;
		}
		
		_effectPlayer.Play();
	}
	
	public override void Stop()
	{
		_effectPlayer.Stop();
		
		// Destroying the child also removes its AudioSource, so Start must run again before the
		// next Stop.
		Object.Destroy(_effectObject);
	}
	
	/// <summary>
	/// This hides the base SetTarget rather than overriding it, so calls through an Effect
	/// reference reach the empty base setter.
	/// </summary>
	public GameObject SetTarget {
		set {
		}
	}
}

/// <summary>
/// Puts a copy of the particle prefab under the carrier on Start and removes it on Stop; the
/// copy's PrecipitationBehavior gets the target.
/// </summary>
[System.Serializable]
public class VisualEffect : Effect
{
	public GameObject effect;
	
	private GameObject _effectObject;
	
	public override void Start(Transform carrier)
	{
		_effectObject = (GameObject)Object.Instantiate(effect, carrier.position, carrier.rotation);
		_effectObject.transform.parent = carrier;
	}
	
	public override void Stop()
	{
		Object.Destroy(_effectObject);
	}
	
	public override GameObject SetTarget {
		set {
			// Nothing to aim while the effect is not playing.
			if (_effectObject != null) {
				_effectObject.GetComponent<PrecipitationBehavior>().SetTarget = value;
			}
		}
	}
}

/*
 * Generates vehicle audio from FloatVehicleDrive and from collisions. InitSounds builds six child
 * AudioSources. Each physics step sets the engine volumes from throttle and picks the water or
 * sand clip for surface noise by the surface layer. Collision callbacks play crash sounds by
 * impact strength and drive a scrape sound from sliding speed. StopAll stops every source.
 */
using UnityEngine;

public class VehicleSoundController : MonoBehaviour 
{
	public AudioClip engineThrottleSound;
    public float volumeEngineThrottleSound;
    public AudioClip engineNoThrottleSound;
    public float volumeEngineNoThrottleSound;
	public AudioClip crashLowSpeedSound;
    public float volumeCrashLowSpeedSound;
	public AudioClip crashHighSpeedSound;
    public float volumeCrashHighSpeedSound;
    public AudioClip scrapeSound;
    public float volumeScrapeSound;
    public AudioClip waterSurfaceSound;
    public float volumeWaterSurfaceSound;
    public AudioClip sandSurfaceSound;
    public float volumeSandSurfaceSound;

    private AudioSource engineThrottleSource;
    private AudioSource engineNoThrottleSource;
    private AudioSource crashLowSpeedSource;
    private AudioSource crashHighSpeedSource;
    private AudioSource scrapeSource;
    private AudioSource movingNoiseSource;

    private bool _rimScraping;
	private FloatVehicleDrive _floatVehicleDrive;

	// Use this for initialization
	private void Start () 
	{
        InitSounds(GetComponent<FloatVehicleDrive>(), Vector3.zero);
	}

    /// <summary>
    /// This can also be called from outside with another drive; each call adds six more child
    /// objects. Only the throttle engine sound takes enginePosition, and the rest sit at the
    /// object's origin.
    /// </summary>
    public void InitSounds(FloatVehicleDrive floatVehicleDrive, Vector3 enginePosition)
    {
        _floatVehicleDrive = floatVehicleDrive;

        engineThrottleSource = CreateAudioSource(engineThrottleSound, true, true, enginePosition);
        engineNoThrottleSource = CreateAudioSource(engineNoThrottleSound, true, true, Vector3.zero);
        crashLowSpeedSource = CreateAudioSource(crashLowSpeedSound, false, false, Vector3.zero);
        crashHighSpeedSource = CreateAudioSource(crashHighSpeedSound, false, false, Vector3.zero);
        scrapeSource = CreateAudioSource(scrapeSound, false, false, Vector3.zero);
        movingNoiseSource = CreateAudioSource(waterSurfaceSound, true, false, Vector3.zero);
    }

	private AudioSource CreateAudioSource(AudioClip clip, bool loop, bool playImmediately, Vector3 position)
	{
        // A missing clip becomes a one-sample silent clip, so later Play and volume calls still
        // have a source to act on.
        if (clip == null) clip = AudioClip.Create("Empty sound", 1, 1, 1, false);

		var go = new GameObject(clip.name);
		go.transform.parent = transform;
		go.transform.localPosition = position;
		go.transform.localRotation = Quaternion.identity;
		go.AddComponent(typeof(AudioSource));
		go.GetComponent<AudioSource>().clip = clip;
		go.GetComponent<AudioSource>().playOnAwake = false;

		if (loop)
		{
			// Looping sources start silent, and FixedUpdate raises their volume.
			go.GetComponent<AudioSource>().volume = 0.0f;
			go.GetComponent<AudioSource>().loop = true;
		}
		else
		{
			go.GetComponent<AudioSource>().loop = false;
		}

		if (playImmediately)
		{
			go.GetComponent<AudioSource>().Play();
		}

        return go.GetComponent<AudioSource>();
	}
	
	private void Update() 
	{

	}

	private void FixedUpdate()
	{
		float pitchMulitplier = 1.0f;
        float volumeMultiplier = 1.0f;
        // These factors are fixed, so both engine pitches stay at 0.7 whatever the speed or
        // throttle.
        float multipliedSpeedFactor = 0.2f;
        float multipliedThrottleFactor = 0.2f;

        if (_floatVehicleDrive)
        {
            // The idle and throttle engines crossfade. Throttle 0.5 with both volume fields at 0.8
            // gives idle 0.5*0.8 = 0.4 and throttle 0.5*0.8 + 0.16 = 0.56; the added fifth keeps
            // the throttle engine audible at zero input. Reverse input, a negative throttle,
            // raises the idle volume, which is clamped to 1.
            engineNoThrottleSource.volume = Mathf.Clamp01((1.0f - _floatVehicleDrive.throttle) * volumeEngineNoThrottleSound * volumeMultiplier);
            engineNoThrottleSource.pitch = 0.5f + multipliedSpeedFactor * pitchMulitplier;

            engineThrottleSource.volume = Mathf.Clamp01((_floatVehicleDrive.throttle) * volumeEngineThrottleSound * volumeMultiplier + (volumeEngineThrottleSound * 0.2f * volumeMultiplier));
            engineThrottleSource.pitch = 0.5f + multipliedThrottleFactor * pitchMulitplier;
        }

        // Surface layers other than Water and Ground leave the noise clip and volume as they were.
        if (_floatVehicleDrive.currentSurfaceLayer.layer == PhysicLayers.Water)
        {
            movingNoiseSource.clip = waterSurfaceSound;
            // Surface noise scales with the throttle and its own surface's volume field.
            movingNoiseSource.volume = Mathf.Clamp01((_floatVehicleDrive.throttle) * volumeWaterSurfaceSound * 1.0f + (volumeWaterSurfaceSound * 0.2f * 1.0f));
            // The noise is muted while the ray finds no surface below the hull.
            if (!movingNoiseSource.isPlaying) movingNoiseSource.Play();if (movingNoiseSource.volume <= 0.01f || !_floatVehicleDrive.onSurface) { movingNoiseSource.volume = 0.0f; }
        }
        else if (_floatVehicleDrive.currentSurfaceLayer.layer == PhysicLayers.Ground)
        {
            movingNoiseSource.clip = sandSurfaceSound;
            movingNoiseSource.volume = Mathf.Clamp01((_floatVehicleDrive.throttle) * volumeSandSurfaceSound * 1.0f + (volumeSandSurfaceSound * 0.2f * 1.0f));
            if (!movingNoiseSource.isPlaying) movingNoiseSource.Play(); if (movingNoiseSource.volume <= 0.01f || !_floatVehicleDrive.onSurface) { movingNoiseSource.volume = 0.0f; }
        }

	}

    //Body and Engine
	private void OnCollisionEnter(Collision collInfo) 
	{
		if (collInfo.contacts.Length > 0)
		{
			// Strength is speed times 0.9, capped at 1, then scaled by 0.3 plus how head-on the
			// hit is. A 2 m/s hit straight into a wall gives 1.0 and plays the high-speed crash. A
			// glancing hit at the same speed gives 0.3.
			float collisionStrenght = Mathf.Clamp01(collInfo.relativeVelocity.magnitude * 0.9f);
			collisionStrenght *= Mathf.Clamp01(0.3f + Mathf.Abs(Vector3.Dot(collInfo.relativeVelocity.normalized, collInfo.contacts[0].normal)));

			if (collisionStrenght > 0.9f)
			{
				if (!crashHighSpeedSource.isPlaying)
				{
					crashHighSpeedSource.volume = Mathf.Clamp01(collisionStrenght * volumeCrashHighSpeedSound);
					crashHighSpeedSource.Play();
				}
			}

			// The low-speed crash plays on every contact, including high-speed ones, unless it is
			// already sounding.
			if (!crashLowSpeedSource.isPlaying)
			{
				crashLowSpeedSource.volume = Mathf.Clamp01(collisionStrenght * volumeCrashLowSpeedSound);
				crashLowSpeedSource.Play();
			}

			if (!scrapeSource.isPlaying)
			{
                scrapeSource.volume = SetScrapeNoiseVolume(collInfo);

				scrapeSource.loop = false;
				scrapeSource.Play();
			}
		}
	}

	private void OnCollisionExit()
	{
		// Outside rim scraping, leaving contact mutes the scrape and lets it stop after the
		// current pass.
		if (!_rimScraping)
		{
			scrapeSource.volume = 0.0f;
			scrapeSource.loop = false;
		}

	}

    private void OnCollisionStay(Collision collInfo)
    {
        // Sustained contact uses a tenth of the speed and loops the scrape until exit.
        scrapeSource.volume = SetScrapeNoiseVolume(collInfo, 10.0f);
        scrapeSource.loop = true;
        if (!scrapeSource.isPlaying) scrapeSource.Play();
    }

    private float SetScrapeNoiseVolume(Collision collInfo, float factor = 1.0f)
    {
        float volumeFactor = collInfo.relativeVelocity.magnitude / factor;
        float angleFactor = 0.0f;
        if (collInfo.contacts.Length > 0)
        {
            // Head-on impacts give 0 and sliding along the surface gives 1. Sliding at 5 m/s with
            // volumeScrapeSound 1 gives 1, clamped from 5, on entry. While staying in contact it
            // gives 0.5.
            angleFactor = 1.0f - Mathf.Abs(Vector3.Dot(collInfo.contacts[0].normal, collInfo.relativeVelocity.normalized));
        }

        return Mathf.Clamp01(volumeFactor * angleFactor * volumeScrapeSound);
    }

    public void StopAll()
    {
        engineThrottleSource.Stop();
        engineNoThrottleSource.Stop();
        crashLowSpeedSource.Stop();
        crashHighSpeedSource.Stop();
        scrapeSource.Stop();
        movingNoiseSource.Stop();
    }
}

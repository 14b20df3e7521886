/*
 * Scales the AudioSource volume by the emitter's current maxEmission relative to its value at
 * enable. For example, emission dropping from 40 to 20 gives a multiplier of 50 and halves the
 * volume.
 */
using UnityEngine;

public class FireAudio : MonoBehaviour {

    public ParticleEmitter densityDonor;

    private float _startDensity;
    private float _startVolume;
    void OnEnable()
    {
        _startDensity = densityDonor.maxEmission;
        _startVolume = GetComponent<AudioSource>().volume;
    }
    void Update()
    {
        float multiplier = (100.0f / _startDensity) * densityDonor.maxEmission;
        GetComponent<AudioSource>().volume = (_startVolume / 100) * multiplier;
    }
}

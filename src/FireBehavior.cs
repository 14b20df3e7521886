/*
 * Copies firePower, lightStrength and the particle counts into the animator, light and emitter
 * every frame. Stew weakens the fire by one step. Each Stew call lowers firePower by 0.001 and
 * lightStrength by 0.06, both clamped to their ranges, and lowers both particle counts by 2
 * without a limit.
 */
using UnityEngine;

public class FireBehavior : MonoBehaviour {

	public Light fireLight;
	public ParticleAnimator fireAnimator;
	public ParticleEmitter fireEmitter;

	public float firePower;
	public float lightStrength;

	public int minFireParticlesCount;
	public int maxFireParticlesCount;

	public float minFirePower;
	public float maxFirePower;
	public float minLightStrength;
	public float maxLightStrength;

	void Start ()
	{
	}
	void Update ()
	{
		fireAnimator.damping = firePower;
		fireAnimator.sizeGrow = firePower;
		// Keeps the force direction but sets its length to 1. A zero force stays zero.
		fireAnimator.force = fireAnimator.force.normalized;
		fireLight.range = lightStrength;
		fireEmitter.minEmission = minFireParticlesCount;
		fireEmitter.maxEmission = maxFireParticlesCount;
		fireEmitter.maxSize = firePower;
	} 
	
	public void Stew()
	{
		float localFirePower = firePower - 0.001f;
		float localLightStrength = lightStrength - 0.06f;

		firePower = Mathf.Clamp(localFirePower, minFirePower, maxFirePower);
		lightStrength = Mathf.Clamp(localLightStrength, minLightStrength, maxLightStrength);

		minFireParticlesCount = minFireParticlesCount - 2;
		maxFireParticlesCount = maxFireParticlesCount - 2;

		// The clamp above keeps firePower at or above minFirePower, so this branch is reachable
		// only when minFirePower is zero or less. It deactivates the parent of the animator's
		// object.
		if(firePower <= 0.0f)
		{
			fireAnimator.gameObject.transform.parent.gameObject.SetActive(false);
		}
	}
}

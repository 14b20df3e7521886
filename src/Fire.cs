using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// helper class for save settings about fire
/// good or bad with some extinguishers
/// </summary>
[Serializable]
public class ExtinguisherHelper
{
    public Extinguishers extinguisher;
    public float extinguishRate;
}

/// <summary>
/// helper class for save particles with effect
/// </summary>
[Serializable]
public class ParticleHelper
{
    public ParticleEmitter particle;
    public float particleRateDecreaseEmission = 1.0f;
    public float particleRateDecreaseSize = 1.0f;
    public float particleRateDecreaseIntensity = 1.0f;
    public float particleRateDecreaseRange = 1.0f;

    /// <summary>
    /// A particle counts as burning while its GameObject is active.
    /// </summary>
    public bool stillWork { get { return particle.gameObject.active; } }

    public void DecreaseEmission(float factor)
    {
        // A step that would reach zero clamps to zero and turns the particle off instead of going
        // negative.
        if (particle.maxEmission - (particleRateDecreaseEmission * factor) <= 0.0f)
        {
            particle.maxEmission = 0.0f;
            particle.minEmission = 0.0f;
            particle.gameObject.SetActive(false);
        }
        else
        {
            particle.maxEmission -= particleRateDecreaseEmission * factor;
        }
    }

    public void DecreaseSize(float factor)
    {
        Debug.Log(factor);
        if (particle.maxSize - (particleRateDecreaseSize * factor) <= 0.0f)
        {
            particle.maxSize = 0.0f;
            particle.minSize = 0.0f;
            particle.gameObject.SetActive(false);
        }
        else
        {
            particle.maxSize -= particleRateDecreaseSize * factor;
        }
    }

    public void DecreaseIntensity(float factor)
    {
        if (particle.intensity - (particleRateDecreaseIntensity * factor) <= 0.0f)
        {
            particle.intensity = 0.0f;
            particle.gameObject.SetActive(false);
        }
        else
        {
            particle.intensity -= particleRateDecreaseIntensity * factor;
        }
    }

    public void DecreaseRange(float factor)
    {
        if (particle.GetComponent<Light>())
        Debug.Log(particle.GetComponent<Light>().range - (particleRateDecreaseRange * factor));
        // Range can reach zero and switch the light off while the particle itself keeps emitting.
        if (particle.GetComponent<Light>().range - (particleRateDecreaseRange * factor) <= 0.0f)
        {
            particle.GetComponent<Light>().enabled = false;
            particle.GetComponent<Light>().range = 0.0f;
        }
        else
        {
            particle.GetComponent<Light>().range -= particleRateDecreaseRange * factor;
        }
    }
}

/// <summary>
/// Base fire; it shrinks on hits from listed extinguishers and raises ExtinguishCompleteEvent once
/// every particle is off.
/// </summary>
public abstract class Fire : MonoBehaviour {
    public ExtinguisherHelper[] extinguishers;
    public ParticleHelper[] particles;

    protected void BlewOff(float factor)
    {
        int remainsParticles = 0;
        if (particles.Length > 0)
        {
            foreach (var particle in particles)
            {
                particle.DecreaseSize(factor);
                particle.DecreaseEmission(factor);
                particle.DecreaseIntensity(factor);
                particle.DecreaseRange(factor);
                // Turned-off particles still take every decrease, so their Light range keeps going
                // down.
                remainsParticles += particle.stillWork ? 1 : 0;
            }
        }

        // An empty particles array ends the fire on the first matching hit.
        if (remainsParticles == 0)
            OnFireEnd();
    }

    protected void OnParticleCollision(GameObject other)
    {
        if (other.GetComponent<Extinguisher>())
        { 
            // A type listed twice applies its rate once per matching entry on each hit.
            foreach (var extinguisher in extinguishers)
            {
                if (other.GetComponent<Extinguisher>().extinguishType == extinguisher.extinguisher)
                {
                    BlewOff(extinguisher.extinguishRate);
                }
            }
        }
    }

    public delegate void EventHandler(Transform sender);
    public event EventHandler ExtinguishCompleteEvent;

    protected virtual void OnFireEnd()
    {
        EventHandler handler = ExtinguishCompleteEvent;
        if (handler != null) handler(this.transform);
    }
}

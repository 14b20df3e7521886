/*
 * Fire reacts to particles from Extinguisher objects. Each entry in extinguishers whose type
 * matches weakens every particle helper by that entry's rate. When no helper still works,
 * ExtinguishCompleteEvent is raised with the fire's transform.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public abstract class Fire : MonoBehaviour {
    public ExtinguisherHelper[] extinguishers;
    public ParticleHelper[] particles;

    protected void BlewOff(float factor)
    {
        int remainsParticles = 0;
        // With an empty particles array nothing is counted, so the first matching hit ends the
        // fire.
        if (particles.Length > 0)
        {
            foreach (var particle in particles)
            {
                particle.DecreaseSize(factor);
                particle.DecreaseEmission(factor);
                particle.DecreaseIntensity(factor);
                particle.DecreaseRange(factor);
                remainsParticles += particle.stillWork ? 1 : 0;
            }
        }

        if (remainsParticles == 0)
            OnFireEnd();
    }

    protected void OnParticleCollision(GameObject other)
    {
        if (other.GetComponent<Extinguisher>())
        { 
            foreach (var extinguisher in extinguishers)
            {
                // Several entries with the same type each apply their rate on a single hit.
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

/*
 * Inspector-editable bundle of a particle emitter, an optional light, and the limits and rates for
 * fading them out. Each Decrease method lowers one property by its rate times additionalRate times
 * Time.deltaTime, but only while that property is still above its minimum. stillWork turns false
 * once maxEmission falls below 1.
 */
using UnityEngine;

[System.Serializable]
public class ParticleHelper
{
    public ParticleEmitter part;
    public Light light;
    public float minEmission;
    public float maxEmission;
    public float emissionDecreaseRate;
    public float minSize;
    public float maxSize;
    public float sizeDecreaseRate;
    public float ellipsoidDecreaseRate;
    public float minLightIntensity;
    public float maxLightIntensity;
    public float lightIntensityDecreaseRate;
    public float minLightRange;
    public float maxLightRange;
    public float lightRangeDecreaseRate;
    public bool stillWork = true;

    public void DecreaseSize(float additionalRate)
    {
        // The check comes before the subtraction, so one step can go below the minimum. For
        // example, maxSize 1.05 with minSize 1 and a step of 0.1 ends at 0.95.
        if(part.maxSize > minSize)
        {
            // Both bounds drop by the same amount, so the gap between min and max sizes is kept.
            part.minSize -= sizeDecreaseRate * additionalRate * Time.deltaTime;
            part.maxSize -= sizeDecreaseRate * additionalRate * Time.deltaTime;
        }
    }
    public void DecreaseEmission(float additionalRate)
    {
        if(part.maxEmission > minEmission)
        {
            part.minEmission -= emissionDecreaseRate * additionalRate * Time.deltaTime;
            part.maxEmission -= emissionDecreaseRate * additionalRate * Time.deltaTime;
        }
        // Nothing in this class sets stillWork back to true.
        if(part.maxEmission < 1.0f)
        {
            stillWork = false;
        }
    }
    public void DecreaseIntensity(float additionalRate)
    {
        // The light is optional, and both light methods return early when it is null.
        if(light == null)
            return;
        if(light.intensity > minLightIntensity)
        {
            light.intensity -= lightIntensityDecreaseRate * additionalRate * Time.deltaTime;
        }
    }
    /// <summary>
    /// The light is cut once emission is down to zero or below.
    /// </summary>
    public void DecreaseRange(float additionalRate)
    {
        if(light == null)
            return;
        if(part.maxEmission <= 0.0f)
        {
            light.range = 0.0f;
            return;
        }
        if(light.range > minLightRange)
        {
            light.range -= lightRangeDecreaseRate * additionalRate * Time.deltaTime;
        }
    }
}

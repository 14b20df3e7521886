/*
 * A trigger volume that starts floating on any entering object with FloatInWater and ends it when
 * that object leaves. The most recently enabled volume becomes the static instance.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class WaterVolume : MonoBehaviour
{
    private static WaterVolume _instance;

    public static WaterVolume instance
    {
        get { return _instance; }
        // Assignments are ignored; only OnEnable changes the instance.
        set {  }
    }

    [SerializeField]
    protected float effectSleepTime = 1.0f;

    [SerializeField]
    protected GameObject splashEffect;

    [SerializeField]
    protected AudioClip[] splashSounds;

    float sleepTimer = 0.0f;

    void OnEnable()
    {
        _instance = this;
    }

    void Awake()
    {
        sleepTimer = Time.time;
    }

    void OnTriggerEnter(Collider other)
    {
        var floater = other.gameObject.GetComponent<FloatInWater>();

        if (floater != null)
        {
            floater.StartFloating();
        }
    }

    void OnTriggerExit(Collider other)
    {
        var floater = other.gameObject.GetComponent<FloatInWater>();

        if (floater != null)
        {
            floater.EndFloating();
        }
    }
}

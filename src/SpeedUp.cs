/*
 * A boost pad. When a collider whose object has a Truck component enters its trigger, the pad
 * plays a one-shot sound and pushes that object's rigidbody along the pad's forward direction.
 */
using UnityEngine;

public class SpeedUp : MonoBehaviour {
    public AudioClip sound;
    public float multiplier;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnTriggerEnter(Collider trigger)
    {
        if(trigger.transform.GetComponent<Truck>() != null)
        {
            SpawnSound();
            AddSpeed(trigger.transform.GetComponent<Rigidbody>(), multiplier);   
        }
    }

    void AddSpeed(Rigidbody body,float speed)
    {
        // Acceleration mode ignores mass, and the push happens once per entry.
        body.AddForce(transform.forward * speed, ForceMode.Acceleration);
    }

    void SpawnSound()
    {
        if (sound != null)
        {
            var go = new GameObject("Sound " + sound.name);
            // The sound object is parented to the pad's parent and destroys itself after playback.
            go.transform.parent = transform.parent;
            go.transform.position = transform.position;
            go.AddComponent<AudioSource>();
            go.GetComponent<AudioSource>().clip = sound;
            go.GetComponent<AudioSource>().volume = 0.5f;
            go.GetComponent<AudioSource>().minDistance = 10.0f;
            go.GetComponent<AudioSource>().maxDistance = 50.0f;
            go.GetComponent<AudioSource>().Play();
            go.AddComponent<DestroyAfterPlayback>();
        }
    }
}

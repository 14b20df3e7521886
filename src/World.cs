/*
 * Tracks the current extinguisher object and fire. SetExtingusher deactivates the previously held
 * extinguisher before switching, and it ignores null and the extinguisher already held. SetFire
 * replaces the fire unless the new one is the same.
 */
using UnityEngine;

public class World : MonoBehaviour
{
	public GameObject extinguisher;
    public Fire fire;

	public void UpdateByTime()
    {
        if(fire == null)
            return; 
	}

	public void SetExtingusher(GameObject newExtingusher)
        {
            if(newExtingusher == null)
                return;

            if(extinguisher != null)
            {
                if(newExtingusher == extinguisher)
                    return;

                // Only the old extinguisher is deactivated; the new object's active state is left
                // as it is.
                extinguisher.gameObject.SetActive(false); 
            }

            Debug.Log("World > current Extinguisher: " + newExtingusher.name);
            extinguisher = newExtingusher; 
        }

        public void SetFire(Fire newFire)
        {
            if(newFire == fire)
                return;
            fire = newFire; 
        }
}

    /*
     * Holds shared string constants for the room preference key and the fire class letters, plus
     * the base Extinguisher that turns its particle emission on and off.
     */
    #region SCRIPT_COMPONENTS
using UnityEngine;

public class Param : MonoBehaviour {

    public static string ROOM = "Room";

}

public class FireTypes : MonoBehaviour {

    public static string CLASS_A = "A";
    public static string CLASS_B = "B";
    public static string CLASS_C = "C";

}
#endregion

public abstract class Extinguisher : MonoBehaviour {
    public Extinguishers extinguishType;
    public float factor;
    protected ParticleEmitter _steam;

    #region PROPERTYS
    public abstract float StewFactor
    {
        get;
    }
    #endregion

    #region BASE_FUNC

    // Use this for initialization
    protected void Start () {
        // Activate and Deactivate use this cached emitter, so they need Start to have run first.
        _steam = GetComponent<ParticleEmitter>();
	}

    #endregion

    #region PUBLIC_FUNC

    public void Activate()
    {
        _steam.emit = true;
    }

    public void Deactivate()
    {
        _steam.emit = false;
    }

    #endregion

    protected void OnParticleCollision(GameObject other)
    {
    }
}

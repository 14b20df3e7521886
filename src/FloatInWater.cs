/*
 * Makes a Rigidbody bob in water and manages ripple effects. StartFloating and EndFloating switch
 * floating on and off directly. With checkDive, floating instead starts and ends when
 * OnTriggerStay finds this collider's center inside or outside a Water-layer trigger. While
 * floating, FixedUpdate pushes up at an offset point with forces that grow with depth and sway
 * over time, and it spawns ripples. Drag is raised while floating and restored on exit.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class FloatInWater : MonoBehaviour
{
	[SerializeField]
	protected GameObject rippleEffectPrefab;
	private GameObject rippleEffect;

	public bool checkDive;
	public float diveRationCheck;
	public bool rippleEffectInWater;
	public bool continuosRippleEffect;

	public float waterLevel = 2.1f;
	public float floatHeight = 0.5f;
	public Vector3 buoyancyCenterOffset = Vector3.zero;

	public float bounceDamp = 0.5f;
	public float upDownOffsetStrength = 1f;
	public float leftRightOffsetStrength = 0.05f;
	public float forwardBackOffsetStrength = 0.3f;

	public float rippleLifetime = 1f;
	public float idleRippleProbability = 1f;

	public bool isInWater{get; private set;}
	private float airDrag;
	private float airAngularDrag;

	private float rippleGenerateTime;
	private bool rippleGenerated;

	public delegate void FloatDelegate();
	public event FloatDelegate onStartFloaing;
	public event FloatDelegate onEndFloating;

	void Start()
	{
		airDrag = GetComponent<Rigidbody> ().drag;
		airAngularDrag = GetComponent<Rigidbody> ().angularDrag;
		rippleGenerateTime = Time.time;
	}

	void FixedUpdate(){
		if (isInWater) {
			Vector3 actionPoint = transform.position + transform.TransformDirection (buoyancyCenterOffset);
			// Depth factor: with waterLevel 2.1 and floatHeight 0.5, a point at y 1.85 gives 1.5,
			// and a point at y 2.6 gives 0, so no force.
			float forcePoint = 1.0f - (actionPoint.y - waterLevel) / floatHeight;
			
			if (forcePoint > 0.0f) {
				// The upward acceleration is reverse gravity scaled by depth, less the vertical
				// speed times bounceDamp, which damps bobbing.
				Vector3 upwardsForce = -Physics.gravity * (forcePoint - GetComponent<Rigidbody> ().velocity.y * bounceDamp);
				upwardsForce.y += Mathf.Cos (Time.time) * upDownOffsetStrength;
				upwardsForce.z += Mathf.Sin (Time.time) * forwardBackOffsetStrength;
				actionPoint += transform.TransformDirection (Vector3.left) * GetComponent<Collider>().bounds.extents.x * leftRightOffsetStrength  * Mathf.Cos (Time.time);

				GetComponent<Rigidbody> ().AddForceAtPosition (upwardsForce, actionPoint, ForceMode.Acceleration);
			}
		}
		if (!continuosRippleEffect) {
			// Ripples that are not continuous are removed once rippleLifetime has passed since
			// they were made.
			if(rippleEffect != null && Time.time - rippleGenerateTime >= rippleLifetime)
			{
				ClearRipples ();
			}
		}

		// GenerateRipples skips while a ripple exists, so a new one appears only after the old one
		// is cleared.
		if (isInWater && Random.value <= idleRippleProbability) {
			if(continuosRippleEffect && !rippleGenerated) {
				GenerateRipples ();
			}
			else if(!continuosRippleEffect) {
				GenerateRipples ();
			}
		}
	}

	public void StartFloating()
	{
		if (rippleEffectInWater)
		{
			GenerateRipples();			
		}

		// With checkDive, floating waits for OnTriggerStay to see the center inside Water.
		if (!checkDive) {
						DoFloating ();
				}
	}

	private void DoFloating()
	{
		isInWater = true;
		GetComponent<Rigidbody>().drag = 1f;

		if (checkDive) {
			GetComponent<Rigidbody>().angularDrag = 9f;
				} else {
						GetComponent<Rigidbody> ().angularDrag = 1.5f;
				}


		if (onStartFloaing!= null) {
			onStartFloaing();
		}
	}

	public void EndFloating ()
	{
		// With checkDive, only the flag clears; drag, angular drag and ripples are left as they
		// are.
		if (checkDive) {
						isInWater = false;
				} else {
						DoEndFloating ();
				}
	}

	private void DoEndFloating(){
				isInWater = false;
				GetComponent<Rigidbody>().drag = airDrag;
				GetComponent<Rigidbody>().angularDrag = airAngularDrag;
				ClearRipples();

				
				if (onEndFloating!=null) {
						onEndFloating();
				}
		}

	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "WaterVolume")
		{
			GenerateRipples();
		}
	}

	void OnTriggerStay(Collider trigger){
				if (!isInWater && checkDive) {
						int layer = trigger.gameObject.layer;
						if (LayerMask.LayerToName (layer) == PhysicLayers.Water.ToString()) {
								Bounds bounds = trigger.bounds;
								if (bounds.Contains (GetComponent<Collider>().bounds.center)) {
										DoFloating();
								}
				
						}
				}

				if (isInWater && checkDive) {
						int layer = trigger.gameObject.layer;
						if (LayerMask.LayerToName (layer) == PhysicLayers.Water.ToString()) {
								Bounds bounds = trigger.bounds;
								if (!bounds.Contains (GetComponent<Collider>().bounds.center)) {
										DoEndFloating();
								}
				
						}
				}
		}

	void GenerateRipples()
	{
		if(rippleEffectPrefab != null && !rippleGenerated)
		{
			rippleGenerateTime = Time.time;
			rippleGenerated = true;
			rippleEffect = (GameObject)Instantiate(rippleEffectPrefab);
			// The ripple is placed 0.1 above the closest point on the WaterVolume instance's
			// bounds.
			Vector3 pos = WaterVolume.instance.GetComponent<Collider>().ClosestPointOnBounds(transform.position);
			rippleEffect.transform.position = pos  + Vector3.up * 0.1f;
			if(continuosRippleEffect)
			{
				// A continuous ripple is parented so it follows this object.
				rippleEffect.transform.parent = transform;
			}
		}
	}

	void ClearRipples()
	{
		if(rippleEffect != null)
		{
			Destroy(rippleEffect);
			rippleEffect = null;
			rippleGenerated = false;
		}
	}
}

/*
 * Drives a floating vehicle from Player.movement during physics steps, but only between
 * FloatInWater's start and end floating events. Those events also switch looping on the skim
 * effect spawned at the engine. Each step also copies the forward input to throttle and raycasts
 * down to record the surface layer under the hull; VehicleSoundController reads both.
 */
using UnityEngine;

public class FloatVehicleDrive : MonoBehaviour {
    public float throttle;
    public GameObject skimEffectPrefab;
    public Transform engineTransform;
    public InterractionLayer[] interractionLayers;

    private bool _inWater;
    private GameObject _skim;
    private Player player;
    private FloatInWater floater;

    public float moveSpeed = 2.0f;
    public float turnSpeed = 120.0f;

    public InterractionLayer currentSurfaceLayer { get; private set; }
	public bool onSurface { get; private set; }

    private void Start()
    {
        player = GetComponent<Player>();
        floater = GetComponent<FloatInWater>();

        // Starts as Unknown so readers have a layer before the first raycast.
        currentSurfaceLayer = new InterractionLayer();
        currentSurfaceLayer.layer = PhysicLayers.Unknown;
        currentSurfaceLayer.material = null;

        _skim = GenerateEngineVFX(engineTransform.position, engineTransform.rotation);
        floater.onStartFloaing += EnableMovement;
        floater.onEndFloating += DisableMovement;
    }

	private void FixedUpdate()
	{
        // Throttle follows the input whether or not the vehicle is floating.
        throttle = player.movement.y;

        onSurface = CheckSurface();

        if (_inWater)
        {
            UpdateMovement();
        }
	}

	private void UpdateMovement()
	{
        var mouseX = player.movement.x;
        var axisY = player.movement.y;

        // Speed grows with the size of axisY, so displacement scales with axisY squared. With
        // moveSpeed 2, axisY 0.5 and a 0.02 s step, the hull moves 0.5*1*0.02 = 0.01 forward. With
        // axisY -0.5 it moves about 0.0067 back, because reverse speed is divided by 1.5.
        var move = transform.forward * axisY * (axisY > 0.0f
                       ? moveSpeed * Mathf.Abs(axisY)
                       : moveSpeed * Mathf.Abs(axisY) / 1.5f) * Time.fixedDeltaTime;

        // Horizontal input both strafes and turns the vehicle.
        var strafe = transform.right * mouseX * (moveSpeed * 2.0f) * Time.fixedDeltaTime;
        var turn = Quaternion.Euler(Vector3.up * player.movement.x * turnSpeed * Time.fixedDeltaTime);
        var rotation = GetComponent<Rigidbody>().rotation * turn;

        GetComponent<Rigidbody>().MovePosition(transform.position + move + strafe);
        GetComponent<Rigidbody>().MoveRotation(rotation);
	}

    private bool CheckSurface()
    {
        RaycastHit hit;

        // The ray starts at the capsule's center height and reaches only 0.2 units down.
        if (Physics.Raycast(transform.position + transform.up * transform.GetComponent<CapsuleCollider>().center.y, transform.up * -1.0f, out hit, 0.2f))
        {
            foreach (var interractionLayer in interractionLayers)
            {
                // Layers match by name against the enum name. The last matching entry wins, and a
                // hit with no match keeps the previous layer.
                if (LayerMask.LayerToName(hit.collider.gameObject.layer) == interractionLayer.layer.ToString())
                {
                    currentSurfaceLayer = interractionLayer;
                }
            }

            return true;
        }
        else
        {
            // A new Unknown layer: the current one can be an entry of interractionLayers.
            currentSurfaceLayer = new InterractionLayer();

            return false;
        }
    }

    private void DisableMovement()
    {
        _inWater = false;

        SwitchWaterVFX(false);
    }

    private void EnableMovement()
    {
        _inWater = true;

        SwitchWaterVFX(true);
    }

    private void SwitchWaterVFX(bool switched)
    {
        if (!_skim)
        {
            return;
        }

        // Play(true) also restarts the child systems; with loop off, the effect runs one more
        // cycle and stops.
        _skim.GetComponent<ParticleSystem>().loop = switched;

        if (switched)
        {
            _skim.GetComponent<ParticleSystem>().Play(true);
            foreach (var ps in _skim.GetComponentsInChildren<ParticleSystem>())
            {
                ps.loop = switched;
            }
        }
        else
        {
            _skim.GetComponent<ParticleSystem>().Play(true);
            foreach (var ps in _skim.GetComponentsInChildren<ParticleSystem>())
            {
                ps.loop = switched;
            }
        }
    }

    private GameObject GenerateEngineVFX(Vector3 enginePosition, Quaternion engineRotation)
    {
        var go = (GameObject)Instantiate(skimEffectPrefab, enginePosition, engineRotation);
        go.transform.parent = transform;
        go.name = skimEffectPrefab.name;

        return go;
    }
}

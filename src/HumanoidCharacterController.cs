/*
 * Moves a humanoid from Player.movement each physics step and switches it between walking and
 * swimming setups when FloatInWater reports floating starting or ending. Swimming frees all
 * rigidbody rotation and sets the swim camera mode. Walking freezes rotation, levels the body to
 * its yaw and zeroes its velocities. While swimming, a ground hit under the feet reapplies the
 * walking setup every step without leaving the swimming state. The camera is found as a GoatCamera
 * on the parent of Camera.main.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Player),
                  typeof(Rigidbody),
                  typeof(FloatInWater))]
public class HumanoidCharacterController : MonoBehaviour 
{
	public float moveSpeed = 2.0f;
	public float turnSpeed = 120.0f;
	public float moveAnimationSpeed = 1.0f;
	public float turnAnimationSpeed = 1.0f;
    public AudioClip footstepSound;
    public AudioClip swimmingSound;
    public PhysicLayers groundLayer;
    public PhysicLayers waterLayer;

	private AnimHashIDs hashId;
	private Animator animator;
    private FloatInWater floater;
	private Player player;
    private bool _grounded;
	private bool _walking;
	private bool _sprinting;
	private bool _jumping;
    private bool _swimming;
    private Transform _characterTransform;

	private void Start()
	{
		animator = GetComponent<Animator>();
		player = GetComponent<Player>();
        floater = GetComponent<FloatInWater>();

		// AnimHashIDs is read here but is not listed in RequireComponent, so the object must carry
		// it.
		hashId = GetComponent<AnimHashIDs>();
		hashId.InitHash();

        // Starts grounded and walking; _swimming stays false until the first start floating event.
        _grounded = true;
		_walking = true;

        _characterTransform = this.transform;

        floater.onStartFloaing += DoSwim;
        floater.onEndFloating += DoWalk;
	}

	private void FixedUpdate()
	{
        UpdateMovement();

        _grounded = FindLayerUnderFeet(groundLayer);

        // _swimming is not cleared here, so this walking setup repeats every step until DoWalk
        // runs or the ground is left.
        if (_grounded && _swimming)
        {
            animator.SetFloat(hashId.waterLevel, 0.0f);
            Camera.main.transform.parent.GetComponent<GoatCamera>().mode = GoatCameraMode.ThirdPersonClose;
            Camera.main.transform.parent.GetComponent<GoatCamera>().smoothCamera = false;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation |
                                                    RigidbodyConstraints.FreezeRotationZ |
                                                    RigidbodyConstraints.FreezeRotationX;
            // Keeps only yaw: a body at (10, 90, 5) degrees becomes (0, 90, 0).
            GetComponent<Rigidbody>().rotation = Quaternion.Euler(new Vector3(0.0f, GetComponent<Rigidbody>().rotation.eulerAngles.y, 0.0f));
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        } 
        else if (!_grounded && _swimming)
        {
            animator.SetFloat(hashId.waterLevel, floater.waterLevel);
            Camera.main.transform.parent.GetComponent<GoatCamera>().mode = GoatCameraMode.ThirdPersonCloseSwim;
            Camera.main.transform.parent.GetComponent<GoatCamera>().smoothCamera = true;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }

        animator.SetBool(hashId.grounded, _grounded);
        // This uses the damped SetFloat overload with zero damp time, so the parameter takes the
        // new value at once.
        animator.SetFloat(hashId.mouseX, player.movement.x * turnAnimationSpeed, 0.0f, Time.deltaTime);
        animator.SetFloat(hashId.axisY, player.movement.y * moveAnimationSpeed);
	}

    private bool FindLayerUnderFeet(PhysicLayers layer)
    {
        var isGround = false;

        // The ray goes down from the capsule's center height for height/1.5 units and collects
        // every hit, not just the nearest.
        var hits = Physics.RaycastAll(_characterTransform.position + _characterTransform.up * _characterTransform.GetComponent<CapsuleCollider>().center.y , _characterTransform.up * -1.0f, _characterTransform.GetComponent<CapsuleCollider>().height / 1.5f);
        foreach (var hit in hits)
        {
            // Matches by layer name against groundLayer's enum name; any matching hit makes the
            // result true.
            if (LayerMask.LayerToName(hit.transform.gameObject.layer) == groundLayer.ToString())
            {
                isGround = true;
            }
        }

        return isGround;
    }

    private void UpdateMovement()
	{
        var mouseX = player.movement.x;
        var axisY = player.movement.y;

        // Uses the same formula as the vehicle drive: forward speed scales with the size of axisY,
        // and reverse is 1.5 times slower.
        var move = transform.forward * axisY * (axisY > 0.0f
                       ? moveSpeed * Mathf.Abs(axisY)
                       : moveSpeed * Mathf.Abs(axisY) / 1.5f) * Time.fixedDeltaTime;

        var strafe = transform.right * mouseX * (moveSpeed * 2.0f) * Time.fixedDeltaTime;
        var turn = Quaternion.Euler(Vector3.up * player.movement.x * turnSpeed * Time.fixedDeltaTime);
        var rotation = GetComponent<Rigidbody>().rotation * turn;

        GetComponent<Rigidbody>().MovePosition(transform.position + move + strafe);
        GetComponent<Rigidbody>().MoveRotation(rotation);
	}

    private void DoWalk()
    {
        _swimming = false;
        animator.SetFloat(hashId.waterLevel, 0.0f);
        Camera.main.transform.parent.GetComponent<GoatCamera>().mode = GoatCameraMode.ThirdPersonClose;
        Camera.main.transform.parent.GetComponent<GoatCamera>().smoothCamera = false;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation |
                                                RigidbodyConstraints.FreezeRotationZ |
                                                RigidbodyConstraints.FreezeRotationX;
        // Zeroing the velocities stops motion carried over from swimming.
        GetComponent<Rigidbody>().rotation = Quaternion.Euler(new Vector3(0.0f, GetComponent<Rigidbody>().rotation.eulerAngles.y, 0.0f));
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
    }

    private void DoSwim()
    {
        _swimming = true;
        animator.SetFloat(hashId.waterLevel, floater.waterLevel);
        Camera.main.transform.parent.GetComponent<GoatCamera>().mode = GoatCameraMode.ThirdPersonCloseSwim;
        Camera.main.transform.parent.GetComponent<GoatCamera>().smoothCamera = true;
        // With no constraints, the floating body can tilt and turn freely.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
    }

}

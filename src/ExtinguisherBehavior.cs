/*
 * Moves and aims an extinguisher model at the point under the mouse cursor, and runs its steam and
 * sound while the left button is held. Update casts a ray through the cursor and keeps the first
 * non-trigger hit in the returned array as _mouseHitPoint. FixedUpdate then places the object
 * heightOffset above that point, moved back along world Z by _distance. It turns the object to
 * face the point and eases _distance toward shootDistance while firing, or toward readyDistance
 * otherwise. OnEnable fills _soundPlayer, which FixedUpdate uses on every step.
 */
using UnityEngine;

public class ExtinguisherBehavior : MonoBehaviour
{
    public float maxVerticalRotation = 60.0f;
    public float heightOffset = 1.3f;
    /// <summary>
    /// These are the target values for _distance when idle and while firing. FixedUpdate eases
    /// toward one of them on each step.
    /// </summary>
    public float readyDistance;
    public float shootDistance;
    public float minVeriticalRotation;
    public float minHorizontalRotation;
    public float maxHorizontalRotation;

    public Extinguisher _steam;

    private float _distance;
    private Vector3 _rotateDirection;
    private float _x;
    private float _y;
    private SoundPlayer _soundPlayer;
    
    /// <summary>
    /// Kept between frames, so when the ray hits nothing the last non-trigger hit is still used.
    /// </summary>
    private RaycastHit _mouseHitPoint;
    private Vector3 _extinguishTargetPosition;
    void OnEnable()
    {
        _rotateDirection = transform.right;
        _soundPlayer = GetComponent<SoundPlayer>();
        _extinguishTargetPosition = Vector3.zero;
    }
    void Update()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit[] hits = Physics.RaycastAll(ray, 200f);
        
        foreach(var hit in hits)
        {
            if(!hit.collider.isTrigger)
            {
                // Returning here skips the button checks below for this frame. They run only when
                // no non-trigger collider is under the cursor.
                _mouseHitPoint = hit;
                return; 
            }
        }
        
        if(Input.GetMouseButtonDown(0))
        {
            if(_mouseHitPoint.collider != null && !_mouseHitPoint.collider.isTrigger)
               _extinguishTargetPosition = _mouseHitPoint.collider.transform.position;
        }
        
        if(Input.GetMouseButtonUp(0) && _extinguishTargetPosition != Vector3.zero)
            _extinguishTargetPosition = Vector3.zero;
    }
    void FixedUpdate()
    {
        
        if(_mouseHitPoint.transform != null)
        {
            // For example, a hit at (2, 0, 5) with heightOffset 1.3 and _distance 0.5 puts the
            // object at (2, 1.3, 4.5).
            Vector3 additionalPos = new Vector3(_mouseHitPoint.point.x, _mouseHitPoint.point.y + heightOffset, _mouseHitPoint.point.z - _distance); 
            transform.position = additionalPos;
        }

            if(Input.GetMouseButton(0))
        {
            _steam.Activate();
            _soundPlayer.PlaySound(1);
            RotateTo(_mouseHitPoint.point);
            // In FixedUpdate, Time.deltaTime is the fixed step. At the default 0.02, t is 0.204,
            // and SmoothStep eases that to about 0.108, so about 11% of the remaining gap is
            // closed per step.
            _distance = Mathf.SmoothStep(_distance, shootDistance, 10.2F * Time.deltaTime);
        }
        else
        {
            _steam.Deactivate();
            _soundPlayer.Stop();
            RotateTo(transform.forward);
            _distance = Mathf.SmoothStep(_distance, readyDistance, 10.2F * Time.deltaTime);
        }
    }
    /// <summary>
    /// The argument is ignored: both branches of FixedUpdate face the stored hit point.
    /// </summary>
    private void RotateTo(Vector3 target)
    {
        transform.LookAt(_mouseHitPoint.point);
    }
    private void RotateAround(Vector3 target)
    {
        // Mouse deltas are scaled by screen size. For example, 10 units of Mouse X on a
        // 1200-pixel-wide screen subtracts 0.2 from _x. _x and _y then go through Clamp into Euler
        // angles.
        _x -= Input.GetAxis("Mouse X") * (24.0f / Screen.width);
        _y += Input.GetAxis("Mouse Y") * (14.0f / Screen.height);
        Quaternion rotation = Quaternion.Euler(Mathf.Clamp(_y, minVeriticalRotation, maxVerticalRotation),
                                                Mathf.Clamp(_x, minHorizontalRotation, maxHorizontalRotation), 
                                                0);
        // The orbit point sits _distance behind the target along the rotation's local -Z. The
        // position and Euler angles then move toward it with the same 10.2 factor as the distance
        // easing.
        Vector3 position = rotation * new Vector3(0.0f, 0.0f, -_distance) + target;
        Vector3 newRotation = Vector3.Slerp(transform.rotation.eulerAngles, rotation.eulerAngles, 10.2F * Time.deltaTime);
        Vector3 newPosition = Vector3.Slerp(transform.position, position, 10.2F * Time.deltaTime);

        transform.rotation = Quaternion.Euler(newRotation);
        transform.position = newPosition;
    }
}

/*
 * Unity UI version of the joystick. While dragging, the thumb follows the mouse from its starting
 * screen position, limited to a circle whose radius is half the back rect's width in screen
 * pixels, and the offset is published to VirtualInput. CalculateThumbPosition both sets axis and
 * returns the clamped thumb position. Releasing puts the thumb back and zeroes the axes.
 */
using UnityEngine;
using UnityEngine.UI;


public class TouchJoystickU5 : MonoBehaviour {

	public RectTransform back;
	public Button thumb;

	private Vector2 size;
	private bool thumbDrag;
	private float radius;
	private Vector3 thumbStartPoisition;

	public Vector2 axis {get; private set;}
	
	void Start()
	{
		axis = new Vector2();
		size = new Vector2(back.rect.width, back.rect.height);
		// scaleFactor converts rect units to screen pixels. For example, a width of 200 at scale
		// 1.5 gives a radius of 150.
		size = size * back.root.GetComponent<Canvas>().scaleFactor;

		radius = size.x / 2;

		// The center is captured once in Start and used as the reference for every later drag.
		thumbStartPoisition = thumb.transform.position;
	}
	
	void Update()
	{
		if(thumbDrag)
		{
			Vector3 p = CalculateThumbPosition(Input.mousePosition, thumbStartPoisition, radius);

			thumb.transform.position = p;
			
			VirtualInput.SetAxis(VirtualInput.Axis.Horizontal, axis.x);
			VirtualInput.SetAxis(VirtualInput.Axis.Vertical, axis.y);
		}
	}
	
	Vector3 CalculateThumbPosition(Vector3 inputPoisition, Vector3 centerPoint, float localRadius)
	{
		Vector3 p = new Vector3(inputPoisition.x - centerPoint.x, inputPoisition.y - centerPoint.y);

		float mag = Vector3.Magnitude(p);

		// Axis components range from -1 to 1, as the thumb stays within the circle.
		axis = new Vector2(p.x, p.y) / Mathf.Max(mag, localRadius);

        // With radius 100, an offset of (30, 40) has magnitude 50 and gives axis (0.3, 0.4). An
        // offset of (300, 400) has magnitude 500 and gives (0.6, 0.8), and the thumb is pulled to
        // the edge.
        if (mag > localRadius)
        {
			// The sine and cosine of the drag angle place the point on the circle's edge. For
			// (300, 400) with radius 100, that is (60, 80) from the center.
			float middleSin = p.y / Vector3.Magnitude(p);
			float middleCos = p.x / Vector3.Magnitude(p);
			Vector3 middleP = new Vector3(localRadius * middleCos, localRadius * middleSin, 0.0f);
			return new Vector3(middleP.x + centerPoint.x, middleP.y + centerPoint.y, 0.0f);
        }

		// Inside the circle the raw input position is returned unchanged, z included.
		return inputPoisition;
		
	}
	
	public void OnThumbPress()
	{
		thumbDrag = true;
	}
	
	public void OnThumbRelease()
	{
		thumbDrag = false;
		
		thumb.transform.position = thumbStartPoisition;
		
		axis = Vector2.zero;
		VirtualInput.SetAxis(VirtualInput.Axis.Horizontal, axis.x);
		VirtualInput.SetAxis(VirtualInput.Axis.Vertical, axis.y);
	}
}

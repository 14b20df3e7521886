/*
 * Reads number keys 1 to 5 and the left mouse button every frame. A key press stores a zero-based
 * slot and asks an ItemSelector on the same GameObject to show that item. Holding the button over
 * any collider within 100 units sets the activation flag and records where the ray hit. Start
 * publishes the component through the static instance, and other code reads the stored state
 * through the three read-only properties.
 */
using UnityEngine;

public class Controls : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static Controls instance;

	private int _selectedKey;
    private bool _extinguisherActivate;
    private Vector3 _mouseHit;

    public int SelectedKey
    {
        get { return _selectedKey; }
    }
	public bool ExtinguisherActivate
    {
        get { return _extinguisherActivate; }
    }
	public Vector3 ClickPoint
    {
        get { return _mouseHit; }
    }

	void Start()
	{
		instance = this;
		_selectedKey = 0;
	}
	void Update ()
    {
        UpdateKeys();
        UpdateMouse();
    }
	private void UpdateKeys()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            _selectedKey = 0;
			// Needs an ItemSelector on this same GameObject. The slot is the key number minus one,
			// so key 3 picks index 2.
			gameObject.GetComponent<ItemSelector>().PickItem(_selectedKey);
            Debug.Log("Key pressed: " + KeyCode.Alpha1);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            _selectedKey = 1;
			gameObject.GetComponent<ItemSelector>().PickItem(_selectedKey);
            Debug.Log("Key pressed: " + KeyCode.Alpha2);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            _selectedKey = 2;
			gameObject.GetComponent<ItemSelector>().PickItem(_selectedKey);
            Debug.Log("Key pressed: " + KeyCode.Alpha3);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            _selectedKey = 3;
			gameObject.GetComponent<ItemSelector>().PickItem(_selectedKey);
            Debug.Log("Key pressed: " + KeyCode.Alpha4);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            _selectedKey = 4;
			gameObject.GetComponent<ItemSelector>().PickItem(_selectedKey);
            Debug.Log("Key pressed: " + KeyCode.Alpha5);
        }
    }
    private void UpdateMouse()
    {
        if (Input.GetMouseButton(0))
        {
            Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit _hit;
            // A miss leaves both the flag and the previous point unchanged, so holding the button
            // over empty space keeps the last values.
            if (Physics.Raycast(_ray, out _hit, 100.0f))
            {
                _extinguisherActivate = true;
                _mouseHit = _hit.point;
            }
        }
        // The flag is cleared only on the frame the button is released.
        if (Input.GetMouseButtonUp(0))
        {
            _extinguisherActivate = false;
        }
    }
    void OnDrawGizmos()
    {
        if (_extinguisherActivate)
        {
        }
    }
}

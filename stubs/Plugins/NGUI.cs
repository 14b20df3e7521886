// Stands in for the NGUI asset: the widgets, button tint, touch camera and helpers the game calls.
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public int width = 100;
	public int height = 100;
	public Color color = Color.white;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UITexture : UIWidget {
}

public class UISlider : MonoBehaviour {
	public float value;
}

// A press tints the UITexture on its object with `pressed`; the release gives back the color it had.
public class UIButton : MonoBehaviour {
	public Color pressed = new Color(0.7f, 0.7f, 0.7f, 1f);
	private Color _normal;
	private bool _down;

	void OnPress(bool isPressed) {
		UITexture tex = GetComponent<UITexture>();
		if (tex == null || isPressed == _down) return;
		_down = isPressed;
		if (isPressed) { _normal = tex.color; tex.color = pressed; }
		else tex.color = _normal;
	}
}

// Casts rays from its camera for the mouse (touch id -1) and each touch, and sends OnPress / OnClick to the hit object.
[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour {
	public static int currentTouchID = -1;
	private readonly System.Collections.Generic.Dictionary<int, GameObject> _pressed = new System.Collections.Generic.Dictionary<int, GameObject>();

	void Update() {
		for (int i = 0; i < Input.touchCount; i++) {
			Touch t = Input.GetTouch(i);
			Process(t.fingerId, t.position, t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
		}
		Process(-1, Input.mousePosition, Input.GetMouseButton(0));
	}

	void Process(int id, Vector3 pos, bool down) {
		GameObject pressed;
		if (down == _pressed.TryGetValue(id, out pressed)) return;
		currentTouchID = id;
		RaycastHit hit;
		GameObject over = Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(pos), out hit) ? hit.collider.gameObject : null;
		if (down) {
			_pressed[id] = over;
			if (over != null) over.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			return;
		}
		_pressed.Remove(id);
		if (pressed == null) return;
		pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (over == pressed) pressed.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUITools {
	// Instantiates the prefab under parent, keeping the prefab's name, layer and local transform.
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		go.layer = prefab.layer;
		Transform t = go.transform, p = prefab.transform;
		t.parent = parent.transform;
		t.localPosition = p.localPosition;
		t.localRotation = p.localRotation;
		t.localScale = p.localScale;
		return go;
	}

	// The first enabled camera that renders the layer.
	public static Camera FindCameraForLayer(int layer) {
		foreach (Camera cam in Object.FindObjectsOfType<Camera>())
			if (cam.enabled && (cam.cullingMask & (1 << layer)) != 0) return cam;
		return null;
	}
}

// A named field or property of a target component, read by reflection.
[System.Serializable]
public class PropertyReference {
	public Component target;
	public string name;

	public object Get() {
		if (target == null || string.IsNullOrEmpty(name)) return null;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		for (System.Type type = target.GetType(); type != null; type = type.BaseType) {
			FieldInfo field = type.GetField(name, flags);
			if (field != null) return field.GetValue(target);
			PropertyInfo prop = type.GetProperty(name, flags);
			if (prop != null) return prop.GetValue(target, null);
		}
		return null;
	}
}

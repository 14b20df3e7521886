// Stands in for the iTween asset: MoveTo along a path or to a position over time, eased, looping or not.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInSine }

	private Vector3[] _points;
	private float _time, _elapsed;
	private EaseType _ease;
	private bool _loop, _orient;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return table;
	}

	// Adds a tween to target that moves it (world space) and removes itself at the end unless it loops.
	public static void MoveTo(GameObject target, Hashtable args) {
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
		Vector3[] points = a["path"] as Vector3[];
		if (points == null) {
			object pos = a["position"];
			points = new Vector3[] { target.transform.position, pos is Transform ? ((Transform)pos).position : (Vector3)pos };
		}
		if (points.Length == 0) return;
		iTween tween = target.AddComponent<iTween>();
		tween._points = points;
		tween._time = a["time"] != null ? System.Convert.ToSingle(a["time"]) : 1f;
		if (a["easetype"] is EaseType) tween._ease = (EaseType)a["easetype"];
		else if (a["easetype"] != null) tween._ease = (EaseType)System.Enum.Parse(typeof(EaseType), a["easetype"].ToString(), true);
		tween._loop = a["looptype"] != null && a["looptype"].ToString().ToLowerInvariant() == "loop";
		tween._orient = a["orienttopath"] is bool && (bool)a["orienttopath"];
	}

	void Update() {
		_elapsed += Time.deltaTime;
		float t = _time > 0f ? Mathf.Clamp01(_elapsed / _time) : 1f;
		if (_ease == EaseType.easeInSine) t = 1f - Mathf.Cos(t * Mathf.PI / 2f);
		Vector3 pos = PointAt(t);
		if (_orient && pos != transform.position) transform.LookAt(pos);
		transform.position = pos;
		if (_elapsed < _time) return;
		if (_loop && _time > 0f) _elapsed -= _time;
		else Destroy(this);
	}

	// The point at fraction t of the path's length, along straight segments.
	Vector3 PointAt(float t) {
		float length = 0f;
		for (int i = 1; i < _points.Length; i++) length += Vector3.Distance(_points[i - 1], _points[i]);
		float left = t * length;
		for (int i = 1; i < _points.Length; i++) {
			float seg = Vector3.Distance(_points[i - 1], _points[i]);
			if (left <= seg && seg > 0f) return Vector3.Lerp(_points[i - 1], _points[i], left / seg);
			left -= seg;
		}
		return _points[_points.Length - 1];
	}
}

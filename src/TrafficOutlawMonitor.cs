using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Watches the target inside the restricted areas (outside the exception areas): entering starts
/// a countdown, which ends in one OutlawEvent per stay; leaving raises BackToEvent.
/// </summary>
public class TrafficOutlawMonitor : MonoBehaviour {

	public delegate void TrafficOutlaw();
	public delegate void CountdownOutlaw(float period);

	public event TrafficOutlaw StartOutlawEvent;
	public event CountdownOutlaw CountdownOutlawEvent;
	public event TrafficOutlaw OutlawEvent;
	public event TrafficOutlaw BackToEvent;

	public static TrafficOutlawMonitor instance;

	public Transform target;
	public Collider[] restrictedAreas;
	public float countdown = 5.0f;

	private List<Collider> _exceptionAreas = new List<Collider>();
	private bool _outlaw;
	private float _timeLeft;

	void Awake() {
		instance = this;
	}

	public void AddExceptionArea(Collider area) {
		_exceptionAreas.Add(area);
	}

	void Update() {
		bool outlaw = target != null && IsInside(restrictedAreas) && !IsInside(_exceptionAreas);
		if (outlaw && !_outlaw) {
			_timeLeft = countdown;
			if (StartOutlawEvent != null) { StartOutlawEvent(); }
		}
		if (!outlaw && _outlaw && BackToEvent != null) {
			BackToEvent();
		}
		_outlaw = outlaw;

		if (outlaw && _timeLeft > 0) {
			_timeLeft = Mathf.Max(0, _timeLeft - Time.deltaTime);
			if (CountdownOutlawEvent != null) { CountdownOutlawEvent(_timeLeft); }
			if (_timeLeft == 0 && OutlawEvent != null) { OutlawEvent(); }
		}
	}

	private bool IsInside(IEnumerable<Collider> areas) {
		foreach (Collider area in areas) {
			if (area != null && area.bounds.Contains(target.position)) {
				return true;
			}
		}
		return false;
	}
}

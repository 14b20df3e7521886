using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the target and the exception areas that InvestigationTrip hands in, and the outlaw events
/// it listens to.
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

	private List<Collider> _exceptionAreas = new List<Collider>();

	void Awake() {
		instance = this;
	}

	public void AddExceptionArea(Collider area) {
		_exceptionAreas.Add(area);
	}
}

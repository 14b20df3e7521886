/*
 * Runs the countdown for a fire level. Each frame it works out the remaining whole seconds from
 * timeLimit and passes them to UIController. When the count reaches zero it calls SwitchDash(true)
 * and sets the time scale to zero. Start subscribes to the fire's ExtinguishCompleteEvent, and
 * that event sets Extinguished and freezes time the same way.
 */
using UnityEngine;
using System;

public class GameController : MonoBehaviour
{
	public Rooms fireType;
	public Fire fire;
	public float timeLimit;

	public static GameController instance;

    private TimeSpan _timeSpan;
    private float _time;
	private bool _complete = false;
    private float _fireStartTime;

	public bool Extinguished
    {
        get { return _complete; }
    }
    public TimeSpan TimeSpend
    {
        // timeLimit minus the remaining time, which is the number of whole seconds used so far.
        get { return TimeSpan.FromSeconds(Mathf.FloorToInt(timeLimit - _time)); }
    }

	void Start ()
	{
        Time.timeScale = 1.0f;
        instance = this;
		fire.ExtinguishCompleteEvent += GameComplete;
        _fireStartTime = Time.time;
	}
	void Update ()
    {
        // Both times are floored separately. For example, with timeLimit 120, a start at 3.7 s and
        // a current time of 10.2 s, the result is 120 - (10 - 3) = 113.
        _time = timeLimit - (Mathf.FloorToInt(Time.time) - Mathf.FloorToInt(_fireStartTime));
        _timeSpan = TimeSpan.FromSeconds(Mathf.FloorToInt(_time));
        UIController.instance.UpdateTimer(_timeSpan);
        if(_time <= 0)
        {
            _complete = false;
            UIController.instance.SwitchDash(true);
            Time.timeScale = 0.0f;
        }
	}
	private void GameComplete(Transform fire)
	{
		_complete = true;
        UIController.instance.SwitchDash(_complete);
        Time.timeScale = 0.0f;
    }
}

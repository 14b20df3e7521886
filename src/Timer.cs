using UnityEngine;
using System;

/// <summary>
/// Wall-clock timer based on DateTime.Now, so it keeps running while the game is paused.
/// </summary>
public class Timer
{
	#region PRIVATE_VARIABLES
	protected DateTime _startTime;
	protected DateTime _lastTime;
	protected float _timeLimit;
	protected bool _timerStarted = false;
	#endregion

	#region PUBLIC_PROPERTYS
	public DateTime StartTime { get {return _startTime;} }
	public DateTime LastTime { get{return _lastTime;} }
	public TimeSpan TimerTime { 
		get
		{
			if (!_timerStarted)
				return TimeSpan.Zero;
			// Returns zero before StartTimer has been called.
			return DateTime.Now - _startTime;
		}
	}
	public float SetTimeLimit { set{ this._timeLimit = value; } }
	#endregion
	#region PUBLIC_FUNC
	public void StartTimer()
	{
		_startTime = DateTime.Now;
		// Tick measures from _lastTime, and nothing else changes it after this.
		_lastTime = _startTime;
		_timerStarted = true;
	}
	public void Tick ()
	{
		if (!_timerStarted)
			return;
		
		TimeSpan dateTime = DateTime.Now - _lastTime;
		// Past the limit, OnTimeUp stops the timer, so later Tick calls do nothing.
		if (dateTime.TotalSeconds > this._timeLimit)
			this.OnTimeUp ();
	}
	#endregion
	#region PRIVATE_FUNC
	protected virtual void OnTimeUp()
	{
		_timerStarted = false;
	}
	#endregion
}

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
	protected float _stoppedAt;
	#endregion

	#region EVENTS
	public delegate void TimeUpDelegate();
	public event TimeUpDelegate onTimeUp;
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
	/// <summary>
	/// Seconds run; once stopped by time up it keeps the seconds run until then.
	/// </summary>
	public float GetCurrentTime { get { return _timerStarted ? (float)TimerTime.TotalSeconds : _stoppedAt; } }
	public float GetTimeRest { get { return Mathf.Max(0, _timeLimit - GetCurrentTime); } }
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
		
		TimeSpan elapsed = DateTime.Now - _lastTime;
		// Past the limit, OnTimeUp stops the timer, so later Tick calls do nothing.
		if (elapsed.TotalSeconds > this._timeLimit)
			this.OnTimeUp ();
	}
	/// <summary>
	/// Stops the timer and clears the seconds run; StartTimer starts it again.
	/// </summary>
	public void Reset ()
	{
		_timerStarted = false;
		_stoppedAt = 0;
	}
	/// <summary>
	/// Whole minutes and seconds as "mm:ss", like UIController's timer; hours are left out.
	/// </summary>
	public static string TimeStatusInString (float seconds)
	{
		TimeSpan time = TimeSpan.FromSeconds(Mathf.FloorToInt(seconds));
		return string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds);
	}
	#endregion
	#region PRIVATE_FUNC
	protected virtual void OnTimeUp()
	{
		_stoppedAt = GetCurrentTime;
		_timerStarted = false;
		if (onTimeUp != null)
			onTimeUp ();
	}
	#endregion
}

using UnityEngine;
using UnityEngine.UI;
using System;

public class UIController : MonoBehaviour {
    /// <summary>
    /// Set in Start, so callers that run before it see null or an earlier instance.
    /// </summary>
    public static UIController instance;

    public GameObject dashboard;
    public UILabel timerText;

	// Use this for initialization
	void Start () {
        instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SwitchDash(bool trigger)
    {
        dashboard.SetActive(trigger);
    }

    public void UpdateTimer(TimeSpan time)
    {
        // Hours are dropped: a span of 1:02:03 shows 02:03.
        timerText.text = string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds);
    }
}

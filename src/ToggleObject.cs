/*
 * Holds an on/off state and shows either the stateOn or the stateOff object to match. Toggle sets
 * the state and refreshes visibility without raising ToggleEvent, which only OnToggleSwitch fires.
 */
using System;
using UnityEngine;

[Serializable]
public class ToggleObject : MonoBehaviour {

	public event EventHandler ToggleEvent;
	public delegate void EventHandler(object sender);

	public GameObject stateOn;
	public GameObject stateOff;
	public ToggleUIObjectsEnum screenType;
	public bool toggled;

	/// <summary>
	/// The null checks let either state object be left unassigned.
	/// </summary>
	void UpdateState() {
		
		if (toggled) {
			if (stateOn) 
				stateOn.SetActive(true);
			if (stateOff) 
				stateOff.SetActive(false);
		}
		else {
			if (stateOn) 
				stateOn.SetActive(false);	
			if (stateOff) 
				stateOff.SetActive(true);
		}
		
	}
	
	public void Toggle(bool state) {
		toggled = state;
		UpdateState();
	}

	protected virtual void OnToggleSwitch() {
		if (ToggleEvent != null) {
			ToggleEvent(this);
		}
	}
}

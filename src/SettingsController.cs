/*
 * Loads saved settings from PlayerPrefs into the toggles and slider on Start, writing defaults
 * instead on the first run. Every frame it then copies the toggle and slider state back into
 * PlayerPrefs and pauses audio when sounds are off. The static instance exposes the last
 * controller to start, and Sensivity returns the slider value read in the latest Update.
 */
using UnityEngine;
using System;

public class SettingsController : MonoBehaviour {

    private float _sensivityValue;

    public static SettingsController instance;

    public ToggleButton soundToggle;
    public ToggleButton accelToggle;
    public ToggleButton buttonsToggle;
    public UISlider sensivitySlider;

    public bool sounds;
    public bool virtualInput;

	// Use this for initialization
	void Start () {
        instance = this; 
        int firstrun = PlayerPrefs.GetInt(GameParameters.FIRSTRUN);

        // GetInt returns 0 for a missing key, so an absent FIRSTRUN key marks the first run.
        if (firstrun == 0)
        {
            PlayerPrefs.SetInt(GameParameters.FIRSTRUN,1);
            PlayerPrefs.SetFloat(GameParameters.SENSIVITY, 0.5f);
            PlayerPrefs.SetInt(GameParameters.SOUNDS, 1);
            PlayerPrefs.SetInt(GameParameters.VIRTUALINPUT, 1);
            buttonsToggle.Toggle(true);
        }
        else
        {
            sensivitySlider.value = PlayerPrefs.GetFloat(GameParameters.SENSIVITY);
            sounds = Convert.ToBoolean(PlayerPrefs.GetInt(GameParameters.SOUNDS));
            virtualInput = Convert.ToBoolean(PlayerPrefs.GetInt(GameParameters.VIRTUALINPUT));

            buttonsToggle.Toggle(virtualInput);
            accelToggle.Toggle(!virtualInput);
            soundToggle.Toggle(sounds);
        }
        
	}
	
	// Update is called once per frame
	void Update () {
        sounds = soundToggle.toggled;
        virtualInput = buttonsToggle.toggled;
        _sensivityValue = sensivitySlider.value;

		PlayerPrefs.SetInt(GameParameters.VIRTUALINPUT, Convert.ToInt32(virtualInput));
        PlayerPrefs.SetFloat(GameParameters.SENSIVITY, _sensivityValue);
        PlayerPrefs.SetInt(GameParameters.SOUNDS, Convert.ToInt32(sounds));
		// Pausing the listener silences game audio while sounds is false.
		AudioListener.pause = !sounds;
	}


    /// <summary>
    /// Reads 0 until the first Update runs, since only Update assigns the field.
    /// </summary>
    public float Sensivity
    {
        get { return _sensivityValue; }
    }
}

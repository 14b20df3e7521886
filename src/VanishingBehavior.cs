using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Vanishing behavior for non-playable characters.
/// </summary>
[RequireComponent(typeof(Renderer))]
public class VanishingBehavior  : MonoBehaviour {
	/// <summary>
	/// Stays null until Init, so the object does nothing until then.
	/// </summary>
	private Timer _timer;

	#region PUBLIC_VARIABLES
	/// <summary>
	/// Must be set with SetVanishingTime before Init to take effect.
	/// </summary>
	private float _timeLimit = 2;
	public float _vanishingSpeed = 0.5f;
    #endregion

    #region PRIVATE_VARIABLES
    private float _alphaChannel = 1.0f;

    private Material _material;
    private Renderer _render;
    #endregion

    // Use this for initialization
    void Start() {}
	
	// Update is called once per frame
	void FixedUpdate() 
	{
		if (_timer != null) 
		{
			_timer.Tick ();
            // Alpha falls by _vanishingSpeed per second; at 0.5 it drops from 1 to 0.1 in about
            // 1.8 seconds.
            _alphaChannel -= Time.deltaTime * _vanishingSpeed;
            var newColor = new Color(1f, 1f, 1f, _alphaChannel);
            _material.color = newColor;

            // The object is destroyed on alpha, not on the timer's limit.
            if (_material.color.a <= 0.1f)
            {
                OnTimeUp();
            }
		}
	}


	#region PUBLIC_FUNC
    /// <summary>
    /// Init this instance, wait for time up event
    /// </summary>
	public void Init()
	{
		_timer = new Timer ();
		_timer.SetTimeLimit = _timeLimit;
		_timer.StartTimer ();
		// Runs after the timer starts so fading begins on the next physics step.
		ChangeMaterial ();
	}

	/// <summary>
	/// Sets the vanishing time.
	/// </summary>
	/// <param name="time">Time in seconds.</param>
	public void SetVanishingTime(float time)
	{
        _timeLimit = time;
	}
	#endregion

	#region PRIVATE_FUNC
    /// <summary>
    /// Changes the material. Requared for avoid broken rendering
    /// </summary>
	private void ChangeMaterial()
	{
        _render = GetComponent<Renderer>();
        // The new material copies only the main texture; other properties of the old one are not
        // carried over.
        _material = new Material(Shader.Find("Transparent/Diffuse - ZWrite"));
        _material.mainTexture = _render.material.mainTexture;
        // Reading material gave the renderer its own copy, which nothing uses from here on.
        Destroy(_render.material);
        // Assigning this gives the renderer its own material, so other objects that share the old
        // one keep theirs unchanged.
        this._render.material = _material;
	}
	#endregion

	#region EVENTS
    /// <summary>
    /// On Time up event. Destroy the object
    /// </summary>
	private void OnTimeUp()
	{
		Destroy (_material);
		Destroy (this.gameObject);
	}
	#endregion

	
}

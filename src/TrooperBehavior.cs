using UnityEngine;

/// <summary>
/// Chooses the starting animator state from the aim flag.
/// </summary>
public class TrooperBehavior : MonoBehaviour {
    public bool aim;

    private Animator _animator;
	// Use this for initialization
	void Start () {
        _animator = this.GetComponent<Animator>();

        if (aim)
        {
            // Exactly one of the Aim or Idle bools is set, once, at start.
            _animator.SetBool("Aim", true);
        }
        else
        {
            _animator.SetBool("Idle", true);
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}

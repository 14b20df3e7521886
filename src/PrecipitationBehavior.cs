/*
 * Each physics step, snaps this object to its target, which defaults to the player.
 */
using UnityEngine;

public class PrecipitationBehavior : MonoBehaviour
{
	
	private GameObject _target;
	
	private void Start ()
	{
		_target = GameRoot.Game.player.gameObject;
	}

	private void FixedUpdate ()
	{
		// With no target, the object stays where it is.
		if (_target != null)
		transform.position=_target.transform.position;
	}
	
	public GameObject SetTarget {
		set {
			_target = value;
		}
	}
}

/*
 * A Destroyable collectable that scores when an enabled Player's collider stays inside its
 * trigger. With needToContainCenter it scores only once the Player's bounds center is inside this
 * collider's bounds. Unless multipleUse is set, it hides itself on collection. Destruction from
 * Truck damage spawns its effect, scores once and removes the object.
 */
using System;
using PathologicalGames;
using UnityEngine;

public class CollectableDestruction : Destroyable
{
	public bool multipleUse;
	public bool needToContainCenter = true;

	void OnTriggerStay(Collider trigger)
	{
		if (trigger.transform.GetComponent<Player> () != null && trigger.transform.GetComponent<Player>().enabled)
		{
			if(needToContainCenter)
			{
				Bounds myBounds = GetComponent<Collider>().bounds;
				if(myBounds.Contains(trigger.bounds.center))
				{
					// Switch(false) turns off this collider, which ends the trigger stay. With
					// multipleUse, points are added on every physics step the Player remains
					// inside.
					if(!multipleUse) {Switch(false);}
					ScoreController.instance.AddPoints(GetScoreData);
				}
			}
			else
			{
				if(!multipleUse) {Switch(false);}
				ScoreController.instance.AddPoints(GetScoreData);
			}
		}
	}

	public virtual void Switch(bool enabled) {
		GetComponent<MeshRenderer>().enabled = enabled;
		GetComponent<Collider>().enabled = enabled;

		// Only direct children are switched, and only their renderers.
		if (transform.childCount > 0) {
			for (int i = 0; i < transform.childCount; i++) {
				Transform child = transform.GetChild (i);
				if(child.GetComponent<MeshRenderer>() != null){
					child.GetComponent<MeshRenderer>().enabled = enabled;
				}
			}
		}
	}

	/// <summary>
	/// Left empty, so a forced destroy has no effect on collectables.
	/// </summary>
	public override void ForcedDestroy ()
	{
	}

	override protected void Destroy ()
	{
		if (_destroyed) { return; }
		_destroyed = true;

		SpawnVFX ();
		ScoreController.instance.AddPoints (GetScoreData);

		Destroy (gameObject);
	}

	private ScoringData GetScoreData
	{
		get{
			return new ScoringData(points, type);
		}
	}
}

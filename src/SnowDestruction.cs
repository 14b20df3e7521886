/*
 * Destroyable that, once only, spawns its effect and sound, raises DestroyEvent, then removes
 * itself.
 */
using PathologicalGames;
using UnityEngine;

public class SnowDestruction : Destroyable
{
	override protected void Destroy ()
	{
		if (_destroyed) { return; }
		_destroyed = true;

		SpawnVFX ();
		SpawnSound ();
		NoticeAboutDestruction ();

		Destroy (gameObject);
	}

	override public void ForcedDestroy ()
	{
		Destroy ();
	}	
}

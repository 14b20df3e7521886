/*
 * A no-op level state whose UpdateState keeps returning itself.
 */
using UnityEngine;

public class Empty : LevelState {
	public Empty () {

	}
	public override void Init () {
		base.Init();
	}
	public override LevelState UpdateState (GameManager input) {
		return this;
	}
	protected override void Dispose () {

	}
}

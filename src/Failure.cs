/*
 * Loses the mission: the constructor shows game over, disposes the level, shows end ads and plays
 * the fail sound.
 */
using UnityEngine;
public class Failure : LevelState {
	public Failure (GameManager input) {
		input.ShowGameOver();
		input.levelOutController.Dispose();	
		GameRoot.Ads.ShowMissionEndAds(null);
		GameRoot.Sound.PlayFail();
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

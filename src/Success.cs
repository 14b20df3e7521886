/*
 * Finishes a won mission. It stops the level, reads hit counts and penalty points from
 * ScoreController, and computes the final score. It saves the breakdown to PlayerPrefsExt and the
 * level records to SaveLoader, then shows the dashboard, plays the win sound and shows ads. All of
 * this happens in the constructor; UpdateState only returns itself.
 */
using UnityEngine;

public class Success : LevelState {
	public Success (GameManager input) {
		input.levelOutController.Dispose();

		int carsHit = ScoreController.instance.CountObjectsByType(ScoringObjectType.Car);
		int pedestriansHit = ScoreController.instance.CountObjectsByType(ScoringObjectType.Pedestrian);
		
		int carsHitPoints = ScoreController.instance.PointsByType(ScoringObjectType.Car);
		int pedestriansHitPoints = ScoreController.instance.PointsByType(ScoringObjectType.Pedestrian);
		int trafficOutlawPoints = ScoreController.instance.PointsByType(ScoringObjectType.TrafficOutlaw);

		float timeSpent = PlayerPrefsExt.GetFloat(PlayerPrefsExt.PrefKeys.timeSpent, 0);
		
		int maxMissionPoints = 0;
		// Any difficulty outside the three named values falls back to the Medium amount of 1500.
		switch (input.levelInController.GetCurrentLevel().info.difficult) {
			case DifficultType.Easy:   maxMissionPoints = 1000;
				break;
			case DifficultType.Medium: maxMissionPoints = 1500;
				break;
			case DifficultType.Hard:   maxMissionPoints = 3000;
				break;
			default: maxMissionPoints = 1500;
				break;
		}
		
		// The time bonus is a third of the mission points when time spent is under 1.5 times the
		// limit. The division is integer, so Easy gives 333. Example: Medium with limit 100 and
		// 120 spent gives 500.
		int timeSpentPoints = 0;
		if (timeSpent < input.levelInController.GetCurrentLevel().info.timeLimit * 1.5f) {
			timeSpentPoints = Mathf.CeilToInt(maxMissionPoints/3);
		}
		// Example: Medium with the bonus and 200 penalty points gives 500 + 1500 - 200 = 1800.
		int totalScorePoints = timeSpentPoints + maxMissionPoints - (pedestriansHitPoints + carsHitPoints + trafficOutlawPoints);
		PlayerPrefsExt.LoadPrefs();
		PlayerPrefsExt.SetInt   (PlayerPrefsExt.PrefKeys.pedestriansHit, pedestriansHit);
		PlayerPrefsExt.SetInt   (PlayerPrefsExt.PrefKeys.carsHit, carsHit);		
		PlayerPrefsExt.SetInt   (PlayerPrefsExt.PrefKeys.pedestriansHitPoints, pedestriansHitPoints);
		PlayerPrefsExt.SetInt   (PlayerPrefsExt.PrefKeys.carsHitPoints, carsHitPoints);
		PlayerPrefsExt.SetInt   (PlayerPrefsExt.PrefKeys.trafficOutlaw, trafficOutlawPoints);

		PlayerPrefsExt.SetInt   (PlayerPrefsExt.PrefKeys.timeSpentPoints, timeSpentPoints);
		PlayerPrefsExt.SetInt   (PlayerPrefsExt.PrefKeys.missionPoints, maxMissionPoints);
		PlayerPrefsExt.SetInt   (PlayerPrefsExt.PrefKeys.totalScorePoints, totalScorePoints);		
		PlayerPrefsExt.SavePrefs();

		// The next level is addressed as id + 1, so level ids are taken to be consecutive.
		int id = input.levelInController.GetCurrentLevel().info.id;
		SaveLoader.SaveLevelPoints(id, totalScorePoints);
		SaveLoader.SaveLevelStatus(id, CourseStatus.complete);
		// Unlocks the next level only while it is unavailable; any other status is left as is.
		if (SaveLoader.LoadLevelStatus(id + 1) == CourseStatus.unavailable) {
			SaveLoader.SaveLevelStatus(id + 1, CourseStatus.available);
		}

		input.ShowDashboard();
		GameRoot.Sound.PlayWin();
		GameRoot.Ads.ShowMissionEndAds(null);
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

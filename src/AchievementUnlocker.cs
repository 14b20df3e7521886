/*
 * Reports full progress for one achievement type on click and logs whether LeaderboardManager
 * applied or rejected it. OnClick subscribes both handlers to the singleton before calling
 * ApplyAchievement, and whichever handler fires removes both, so each subscription lasts for one
 * outcome.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AchievementUnlocker : MonoBehaviour {

	public AchievementType type;

	private IAchievement[] _remoteAchievements;
	private ILeaderboard leaderboard;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick() {
		LeaderboardManager.instance.AchievementRejectEvent += new LeaderboardManager.AchievementRejectedEventHandler(OnAchivementReject);
		LeaderboardManager.instance.AchievementApplied += new LeaderboardManager.AchievementAplliedEventHandler(OnAchivementUnlock);
		// Subscribing first matters because ApplyAchievement can raise the reject event
		// synchronously, for example when type has no local unit.
		LeaderboardManager.instance.ApplyAchievement(type, 100);

	}

	void OnAchivementUnlock(AchievementType type) {
		// Removing with a new delegate instance works because delegate equality compares target
		// and method.
		LeaderboardManager.instance.AchievementRejectEvent -= new LeaderboardManager.AchievementRejectedEventHandler(OnAchivementReject);
		LeaderboardManager.instance.AchievementApplied -= new LeaderboardManager.AchievementAplliedEventHandler(OnAchivementUnlock);
		Debug.Log("Achivement unlocker > unlocked " + type.ToString());
	}

	void OnAchivementReject(AchievementType type) {
		LeaderboardManager.instance.AchievementRejectEvent -= new LeaderboardManager.AchievementRejectedEventHandler(OnAchivementReject);
		LeaderboardManager.instance.AchievementApplied -= new LeaderboardManager.AchievementAplliedEventHandler(OnAchivementUnlock);

		Debug.Log("Achivement unlocker > rejected " + type.ToString());
	}

}

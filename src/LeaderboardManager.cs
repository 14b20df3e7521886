/*
 * Wraps Unity's Social API as a singleton that signs the user in, loads achievement and
 * leaderboard state, and reports scores and achievement progress. Start sets instance and tries to
 * log in. The Authenticate callback then loads the leaderboard and achievements, and
 * LoadAchievementsInProgress caches the platform's achievements and completes matching local
 * AchievementUnit components. Each asynchronous result is raised as a C# event through a protected
 * virtual method. _achievementsInProgress is the shared cache, where null means not loaded.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;


public class LeaderboardManager : MonoBehaviour {

	public delegate void AuthenticationHandler();

	public event AuthenticationHandler AuthEvent;

	public delegate void AchievementInitEventHandler();

	public event AchievementInitEventHandler AchievementInit;

	public delegate void AchievementAplliedEventHandler(AchievementType type);

	public event AchievementAplliedEventHandler AchievementApplied;


	public delegate void LeaderboardLoadHandler();

	public event LeaderboardLoadHandler LeaderboardLoadEvent;


	public delegate void AchievementRejectedEventHandler(AchievementType type);

	public event AchievementRejectedEventHandler AchievementRejectEvent;


	delegate bool LoginEvent(bool isAuth);
	delegate bool AchievementLoadedEvent();
	





	public static LeaderboardManager instance;

	public AchievementUnit[] localAchievements;


	private IAchievement[] _achievementsInProgress;
	private ILeaderboard leaderboard;
	private LoginEvent _login;
	private AchievementLoadedEvent _loadAchievements;

	// Use this for initialization
	void Start () {
		instance = this;
		TryLoadAchievements();
	}


	/// <summary>
	/// The second authenticated check only sees a sign-in that finished synchronously; otherwise
	/// the outcome arrives later through the Authenticate callback.
	/// </summary>
	private bool TryLogin() {
		if (Social.localUser.authenticated) {
			GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
			return true;
		}

		Debug.Log("TryLogin: ");
		Social.localUser.Authenticate(Authenticate);

		if (Social.localUser.authenticated) {
			return true;
		}
		
		return false;
	}


	/// <summary>
	/// Returns true only when the user is signed in and the cache is filled; the first call starts
	/// the load and returns false unless the callback ran synchronously.
	/// </summary>
	private bool TryLoadAchievements() {
		if (!TryLogin()) {
			return false;
		}

		if (_achievementsInProgress != null) {
			return true;
		}

		Debug.Log("TryLoadAchievements: ");
		Social.LoadAchievements(LoadAchievementsInProgress);
		if (_achievementsInProgress == null) {
			return false;
		}

		return true;
	}



	private void Authenticate(bool isAuth) {
		if (isAuth) {
			Debug.Log("LeaderboardManager > authentication successful");
			string userInfo = "\tUsername: " + Social.localUser.userName + "\n" +
				"\tUser ID: " + Social.localUser.id + "\n" +
					"\tIsUnderage: " + Social.localUser.underage;
			Debug.Log(userInfo);
			AuthComplete();
		} else {
			Debug.Log("LeaderboardManager > authentication failed");
		}

	}

	/// <summary>
	/// An empty array leaves the cache null, so ApplyAchievement keeps skipping its completion
	/// check and AchievementsLoaded is not raised.
	/// </summary>
	private void LoadAchievementsInProgress(IAchievement[] achievements) {
		if (achievements.Length > 0) {
			_achievementsInProgress = achievements;
			Debug.Log("LeaderboardManager > Got " + achievements.Length + " achievement instances");
			string myAchievements = "My achievements:\n";
			foreach (IAchievement achievement in achievements)
			{
				InitAchievement(achievement);
				myAchievements += 
					"\t" +
						achievement.id + " " +
							achievement.percentCompleted + " " +
								achievement.completed + " " +
									achievement.lastReportedDate + "\n";
			}

			Debug.Log(myAchievements);
			AchievementsLoaded();
		} else {
			Debug.Log("LeaderboardManager > LoadAchievements > No achievements returned");
		}
	}


	private void InitLeaderboard() {
		leaderboard = Social.CreateLeaderboard();
		leaderboard.id = string.Empty;
		leaderboard.LoadScores(LeaderBoardLoaded);
	}




	protected virtual void AuthComplete() { 
		// Each raise method copies the event to a local before the null check, so a subscriber
		// removed in between does not leave a null invocation.
		AuthenticationHandler handler = AuthEvent;

		InitLeaderboard();
		// When Start ran before sign-in finished, TryLoadAchievements returned before loading, so
		// this call is what first fills the cache.
		Social.LoadAchievements(LoadAchievementsInProgress);

		if (handler != null) { 
			handler();
		} 

		Debug.Log("Leaderboard manger > Auth Complete ");
	}


	protected virtual void AchievementsLoaded() { 
		AchievementInitEventHandler handler = AchievementInit;

		Debug.Log("Leaderboard manger > Achievements loaded ");

		if (handler != null) { 
			handler();
		} 
	}

	protected virtual void LeaderBoardLoaded(bool result) {
		if (result) {
			Debug.Log("LeaderboardManager > LeaderBoardLoaded > " + leaderboard.scores.Length + " scores");
			foreach (IScore score in leaderboard.scores) {
				Debug.Log ("\t" + score);
			}
			LeaderboardLoadHandler handler = LeaderboardLoadEvent;
			if (handler != null) { 
				handler();
			} 
		} else {
			Debug.Log("LeaderboardManager > DidLoadLeaderboard > no scores loaded");
		}
	}

	/// <summary>
	/// Only completion is mirrored: unfinished platform achievements leave local units unchanged,
	/// and every local unit whose id matches is completed and saved.
	/// </summary>
	private void InitAchievement(IAchievement achievement) {
		if (achievement.completed) {
			foreach(AchievementUnit unit in localAchievements) {
				if (unit.id == achievement.id) {
					unit.DoComplete();
				}
			}
		} 
	}

	/// <summary>
	/// leaderboard is created only after authentication, so this needs AuthComplete to have run
	/// first.
	/// </summary>
	public void ReportScore(int score) {
		Social.ReportScore(score, leaderboard.id, delegate(bool success) {
			Debug.Log("LeaderboardManager > ReportScore > " + score + (success ? " reported" : " not reported"));
		});
	}

	public void ApplyAchievement(AchievementType type, float progress) {
		AchievementUnit unit = GetLocalAchievement(type);
		// While the cache is null the completed check is skipped and progress is reported anyway;
		// in that case only an unknown type is rejected.
		if (unit == null || (_achievementsInProgress != null && isAchivementCompleted(type))) {
			AchivementRejected(type);
			return;
		}
		// progress is a percentage passed straight through (AchievementUnlocker sends 100).
		// Success reloads the cache, so once that load returns a later call sees the achievement
		// as completed.
		Social.ReportProgress(unit.id, progress, delegate(bool success) {
			if (success) {
				Social.LoadAchievements(LoadAchievementsInProgress);
				AchivementApllied(type);
			} else {
				AchivementRejected(type);
			}
		});
	}

	protected virtual void AchivementApllied(AchievementType type) { 
		AchievementAplliedEventHandler handler = AchievementApplied;
		
		Debug.Log("Leaderboard manger > Achievement applied ");

		if (handler != null) { 
			handler(type);
		} 
	}

	protected virtual void AchivementRejected(AchievementType type) { 
		AchievementRejectedEventHandler handler = AchievementRejectEvent;
		
		Debug.Log("Leaderboard manger > Achievement rejected ");
		
		if (handler != null) { 
			handler(type);
		} 
	}

	public AchievementUnit GetLocalAchievement(AchievementType type) {
		foreach(AchievementUnit unit in localAchievements) {
			if (unit.type == type) {
				return unit;
			}
		}
		return null;
	}


	public void ResetAchievements() {
		// Clearing the cache lets TryLoadAchievements fetch fresh state; local AchievementUnit
		// saved flags are left as they are.
		GameCenterPlatform.ResetAllAchievements(delegate(bool success) {
			if (success) {
				_achievementsInProgress = null;
				TryLoadAchievements();
				Debug.Log("LeaderBoardManager > All achievements reseted");
			} else {
				Debug.Log("LeaderBoardManager > Achievements not reseted");
			}
		});
	}

	/// <summary>
	/// Requires the cache to be loaded, because foreach over a null array throws
	/// NullReferenceException.
	/// </summary>
	public int AchivementsCompleted {
		get {
			int completed = 0;
			foreach(IAchievement achievement in _achievementsInProgress) {
				if (achievement.completed) {
					completed ++;
				}
			}
			Debug.Log ("Leaderboard manger > Achievements completed : " + completed);
			return completed;
		}
	}


	/// <summary>
	/// Maps type to the local unit's id, then looks for a completed cached achievement with that
	/// id; ApplyAchievement checks that the cache is non-null before calling this.
	/// </summary>
	bool isAchivementCompleted(AchievementType type) {
		foreach(AchievementUnit unit in localAchievements) {
			if (unit.type == type) {
				foreach(IAchievement achievement in _achievementsInProgress) {
					if (unit.id == achievement.id && achievement.completed) {
						Debug.Log ("Leaderboard manger > Achievement " + type.ToString() + " completed : " + true);
						return true;
					}
				}
			}
		}
		Debug.Log ("Leaderboard manger > Achievement " + type.ToString() + " completed : " + false);
		return false;
	}



	public int AchivementsCount {
		get {
			if (localAchievements.Length == 0) {
				Debug.LogError("Leaderboard Manager > AchivementsCount > No achievements returned");
				return 0;
			}
			int count = localAchievements.Length;
			Debug.Log ("Leaderboard manger > Achievements count : " + count);
			return count;
		}
	}

	public void ShowLeaderboardUI() {
		Social.ShowLeaderboardUI();
	}

	public void ShowAchievementUI() {
		Social.ShowAchievementsUI();
	}

}

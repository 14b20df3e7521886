// Stands in for Unity's Social API on its local platform: a local user signs in, achievements and
// scores are kept in memory; plus the two GameCenterPlatform calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string userName { get; }
		string id { get; }
		bool underage { get; }
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
		DateTime lastReportedDate { get; }
	}

	// The game only prints a score.
	public interface IScore
	{
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		IScore[] scores { get; }
		void LoadScores(Action<bool> callback);
	}

	class LocalUser : ILocalUser
	{
		public string userName { get { return "Local User"; } }
		public string id { get { return "local"; } }
		public bool underage { get { return false; } }
		public bool authenticated { get; internal set; }
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			if (callback != null) callback(true);
		}
	}

	class Achievement : IAchievement
	{
		public string id { get; set; }
		public double percentCompleted { get; set; }
		public bool completed { get { return percentCompleted >= 100; } }
		public DateTime lastReportedDate { get; internal set; }
		public override string ToString() { return id + " - " + percentCompleted + " - " + completed; }
	}

	class Score : IScore
	{
		public string leaderboardID;
		public long value;
		public string userID;
		public int rank;
		public override string ToString() { return "Rank: '" + rank + "' Value: '" + value + "' Category: '" + leaderboardID + "' User: '" + userID + "'"; }
	}

	class Leaderboard : ILeaderboard
	{
		public string id { get; set; }
		public IScore[] scores { get; private set; } = new IScore[0];
		public void LoadScores(Action<bool> callback)
		{
			bool ok = Social.localUser.authenticated;
			if (ok)
			{
				Score[] mine = Social.scores.Where(s => s.leaderboardID == id).OrderByDescending(s => s.value).ToArray();
				for (int i = 0; i < mine.Length; i++) mine[i].rank = i + 1;
				scores = mine;
			}
			if (callback != null) callback(ok);
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
		internal static bool banner;
		/// <summary>
		/// Only stores the flag and never shows a banner, whereas on Game Center this controls the
		/// system banner for completed achievements.
		/// </summary>
		public static void ShowDefaultAchievementCompletionBanner(bool value) { banner = value; }
		/// <summary>
		/// Clears the in-memory achievements and reports success at once, where the real call
		/// resets the player's achievements on Game Center.
		/// </summary>
		public static void ResetAllAchievements(Action<bool> callback)
		{
			Social.achievements.Clear();
			if (callback != null) callback(true);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static LocalUser user = new LocalUser();
		internal static List<Achievement> achievements = new List<Achievement>();
		internal static List<Score> scores = new List<Score>();

		public static ILocalUser localUser { get { return user; } }

		internal static void Reset()
		{
			user = new LocalUser();
			achievements.Clear();
			scores.Clear();
		}

		public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }

		// Needs a signed-in user and an id; progress of 100 or more completes the achievement.
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = user.authenticated && !string.IsNullOrEmpty(achievementID);
			if (ok)
			{
				Achievement a = achievements.Find(x => x.id == achievementID);
				if (a == null) achievements.Add(a = new Achievement { id = achievementID });
				a.percentCompleted = progress;
				a.lastReportedDate = DateTime.Now;
			}
			else Debug.Log("Social > achievement '" + achievementID + "' not reported");
			if (callback != null) callback(ok);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = user.authenticated;
			if (ok) scores.Add(new Score { value = score, leaderboardID = board, userID = user.id });
			if (callback != null) callback(ok);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			if (callback != null) callback(user.authenticated ? achievements.ToArray() : new IAchievement[0]);
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("Social > achievements: " + string.Join(", ", achievements.Select(a => a.ToString())));
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("Social > scores: " + string.Join(", ", scores.Select(s => s.leaderboardID + " " + s.value)));
		}
	}
}

// Stand-in for the Google Play Games plug-in: a local player who signs in at once when online, best
// scores kept per leaderboard, achievement state kept per id, all in memory; events fire synchronously
// and each call prints one "[PlayGames]" line of what the device would show.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPGLeaderboardTimeScope
{
	GPGLeaderboardTimeScopeToday = 1,
	GPGLeaderboardTimeScopeThisWeek,
	GPGLeaderboardTimeScopeAllTime
}

public class GPGScore
{
	public string leaderboardId;
	public string playerId;
	public long value;
}

public class GPGPlayerInfo
{
	public string playerId;
	public string name;
}

public class GPGAchievementMetadata
{
	public string achievementId;
	// 0 = unlocked, 1 = revealed, 2 = hidden.
	public int state;
	public string achievementDescription;
	public int completedSteps;
}

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action userSignedOutEvent;
	public static event Action<List<GPGScore>> loadScoresSucceededEvent;
	public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
	public static event Action<string, string> submitScoreFailedEvent;
	public static event Action<string, bool> unlockAchievementSucceededEvent;

	internal static void OnAuthenticated(string playerId) { if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId); }
	internal static void OnAuthenticationFailed(string error) { if (authenticationFailedEvent != null) authenticationFailedEvent(error); }
	internal static void OnSignedOut() { if (userSignedOutEvent != null) userSignedOutEvent(); }
	internal static void OnScoresLoaded(List<GPGScore> scores) { if (loadScoresSucceededEvent != null) loadScoresSucceededEvent(scores); }
	internal static void OnScoreSubmitted(string id, Dictionary<string, object> report) { if (submitScoreSucceededEvent != null) submitScoreSucceededEvent(id, report); }
	internal static void OnScoreFailed(string id, string error) { if (submitScoreFailedEvent != null) submitScoreFailedEvent(id, error); }
	internal static void OnUnlocked(string id, bool newly) { if (unlockAchievementSucceededEvent != null) unlockAchievementSucceededEvent(id, newly); }
}

public static class PlayGameServices
{
	const string PlayerId = "local-player";
	const string PlayerName = "Player";

	static bool signedIn;
	static Dictionary<string, long> bestScores = new Dictionary<string, long>();
	static Dictionary<string, GPGAchievementMetadata> achievements = new Dictionary<string, GPGAchievementMetadata>();

	static void Log(string line)
	{
		Debug.Log("[PlayGames] " + line);
	}

	// While signed out, prints what was not done and answers false.
	static bool SignedIn(string notDone)
	{
		if (!signedIn) Log(notDone + ": not signed in");
		return signedIn;
	}

	/// <summary>
	/// Every argument is ignored here and only a line is printed.
	/// </summary>
	public static void init(string clientId, bool requestAppState, bool fetchMetadataAfterAuthentication, bool pauseWhileShowingViews)
	{
		Log("initialised");
	}

	public static void authenticate()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Log("sign-in failed: no network");
			GPGManager.OnAuthenticationFailed("no network");
			return;
		}
		signedIn = true;
		Log("signed in as " + PlayerName);
		GPGManager.OnAuthenticated(PlayerId);
	}

	// Host surface: the player signs out on the device.
	public static void signOut()
	{
		signedIn = false;
		Log("signed out");
		GPGManager.OnSignedOut();
	}

	public static bool isSignedIn()
	{
		return signedIn;
	}

	public static GPGPlayerInfo getLocalPlayerInfo()
	{
		return new GPGPlayerInfo { playerId = PlayerId, name = PlayerName };
	}

	/// <summary>
	/// One all-time best is kept per leaderboard and the score tag is dropped, whereas Play Games
	/// keeps bests for daily, weekly and all-time spans.
	/// </summary>
	public static void submitScore(string leaderboardId, long score, string scoreTag)
	{
		if (!SignedIn("score " + score + " for " + leaderboardId + " not sent"))
		{
			GPGManager.OnScoreFailed(leaderboardId, "not signed in");
			return;
		}
		long best;
		bool newBest = !bestScores.TryGetValue(leaderboardId, out best) || score > best;
		if (newBest) bestScores[leaderboardId] = best = score;
		Log("score " + score + " submitted to " + leaderboardId + (newBest ? " (new best)" : " (best " + best + ")"));
		Dictionary<string, object> report = new Dictionary<string, object>();
		report["leaderboardId"] = leaderboardId;
		report["score"] = score;
		report["newBest"] = newBest;
		GPGManager.OnScoreSubmitted(leaderboardId, report);
	}

	/// <summary>
	/// The time scope, isSocial and personalWindow are ignored, and the list holds at most the
	/// local player's own best, whereas Play Games also returns other players' scores.
	/// </summary>
	public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
	{
		if (!SignedIn("scores of " + leaderboardId + " not loaded")) return;
		List<GPGScore> scores = new List<GPGScore>();
		long best;
		if (bestScores.TryGetValue(leaderboardId, out best))
			scores.Add(new GPGScore { leaderboardId = leaderboardId, playerId = PlayerId, value = best });
		Log("loaded " + scores.Count + " score(s) of " + leaderboardId);
		GPGManager.OnScoresLoaded(scores);
	}

	static GPGAchievementMetadata Achievement(string id, int initialState)
	{
		GPGAchievementMetadata a;
		if (!achievements.TryGetValue(id, out a))
			achievements[id] = a = new GPGAchievementMetadata { achievementId = id, state = initialState, achievementDescription = string.Empty };
		return a;
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		if (!SignedIn("achievement " + achievementId + " not unlocked")) return;
		GPGAchievementMetadata a = Achievement(achievementId, 1);
		bool newly = a.state != 0;
		a.state = 0;
		Log(newly ? "achievement unlocked: " + achievementId + (showsCompletionNotification ? " (notification shown)" : string.Empty)
			: "achievement " + achievementId + " already unlocked");
		GPGManager.OnUnlocked(achievementId, newly);
	}

	/// <summary>
	/// Steps only add up here and never unlock the achievement, whereas Play Games unlocks an
	/// incremental achievement once its steps reach the total.
	/// </summary>
	public static void incrementAchievement(string achievementId, int numSteps)
	{
		if (!SignedIn("achievement " + achievementId + " not incremented")) return;
		GPGAchievementMetadata a = Achievement(achievementId, 1);
		a.completedSteps += numSteps;
		if (a.state == 2) a.state = 1;
		Log("achievement " + achievementId + " at " + a.completedSteps + " step(s)");
	}

	public static void revealAchievement(string achievementId)
	{
		if (!SignedIn("achievement " + achievementId + " not revealed")) return;
		GPGAchievementMetadata a = Achievement(achievementId, 2);
		if (a.state == 2) a.state = 1;
		Log("achievement revealed: " + achievementId);
	}

	// A copy of the kept state; empty while signed out.
	public static List<GPGAchievementMetadata> getAllAchievementMetadata()
	{
		// The list holds only the achievements this stub has already touched, not every
		// achievement defined for the game as in Play Games.
		List<GPGAchievementMetadata> list = new List<GPGAchievementMetadata>();
		if (!signedIn) return list;
		foreach (GPGAchievementMetadata a in achievements.Values)
			list.Add(new GPGAchievementMetadata { achievementId = a.achievementId, state = a.state,
				achievementDescription = a.achievementDescription, completedSteps = a.completedSteps });
		return list;
	}

	public static void showLeaderboard(string leaderboardId)
	{
		if (!SignedIn("leaderboard " + leaderboardId + " not shown")) return;
		long best;
		Log("leaderboard " + leaderboardId + " shown" + (bestScores.TryGetValue(leaderboardId, out best) ? ", best " + best : ", no score"));
	}

	public static void showLeaderboards()
	{
		if (!SignedIn("leaderboards not shown")) return;
		Log("all leaderboards shown (" + bestScores.Count + " with a score)");
	}

	public static void showAchievements()
	{
		if (!SignedIn("achievements not shown")) return;
		int unlocked = 0;
		foreach (GPGAchievementMetadata a in achievements.Values)
			if (a.state == 0) unlocked++;
		Log("achievements shown (" + unlocked + " unlocked)");
	}

	internal static void Reset()
	{
		signedIn = false;
		bestScores.Clear();
		achievements.Clear();
	}
}

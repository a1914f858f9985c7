/*
 * Extends Leaderboard with Google Play Games submission. A new best score is flagged Pending in
 * ObscuredPlayerPrefs and resubmitted whenever the player is signed in, either at once or on the
 * next sign-in. Only a success event for this leaderboard's id clears the flag. On sign-in it also
 * loads all-time scores and saves the player's remote score when it beats the local best.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameServicesLeaderboard : Leaderboard 
{
	public delegate void OnScoreSubmittedSucceeded(GameServicesLeaderboard leadboard);
	public static event OnScoreSubmittedSucceeded onScoreSubmittedSucceeded;
	
	public delegate void OnScoreSubmittedFailed(GameServicesLeaderboard leadboard);
	public static event OnScoreSubmittedFailed onScoreSubmittedFailed;
	
	void OnEnable()
	{
		GPGManager.userSignedOutEvent += userSignedOutEvent;
		GPGManager.authenticationSucceededEvent += userSignedInEvent;
		GPGManager.loadScoresSucceededEvent += LoadScoresSucceededEvent;
		GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
	}
	
	void OnDisable()
	{
		GPGManager.userSignedOutEvent -= userSignedOutEvent;
		GPGManager.authenticationSucceededEvent -= userSignedInEvent;
		GPGManager.loadScoresSucceededEvent -= LoadScoresSucceededEvent;
		GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;
	}

	public void playerAuthenticated()
	{
		userSignedInEvent();
	}
	
	public void playerLoggedOut()
	{
		userSignedOutEvent();
	}
	
	private void userSignedOutEvent()
	{	
	}
	
	/// <summary>
	/// Matches the signature of GPGManager's authentication event; the parameter is ignored.
	/// </summary>
	private void userSignedInEvent(string param)
	{
		this.userSignedInEvent();
	}
	
	private void userSignedInEvent()
	{
		SubmitPendingScore();
		LoadAllLocalLeaderboardData();
	}	
	
	private void LoadScoresSucceededEvent(List<GPGScore> scores)
	{
		GPGPlayerInfo me = PlayGameServices.getLocalPlayerInfo();
		foreach(GPGScore score in scores)
		{
			//check for scores from your leaderboard where the playerId matches yours
			if (score.leaderboardId == id && score.playerId == me.playerId && score.value > BestScore())
			{
				// SaveScore takes an int, so the service value is cast.
				SaveScore((int)score.value);
			}
		}

		if (Debug.isDebugBuild) 
		{
			Debug.Log("loadScoresSucceededEvent"); 
			Prime31.Utils.logObject(scores);
		}
	}
	
	public void LoadAllLocalLeaderboardData()
	{
		bool allTimeScoresOnly = true;
		bool includePlayerCentered = false;
		// Results arrive later through loadScoresSucceededEvent and are handled in
		// LoadScoresSucceededEvent.
		PlayGameServices.loadScoresForLeaderboard(id, GPGLeaderboardTimeScope.GPGLeaderboardTimeScopeAllTime, allTimeScoresOnly, includePlayerCentered);
	}
	
	/// <summary>
	/// Only the leaderboard the score was submitted to clears its Pending flag.
	/// </summary>
	private void submitScoreSucceededEvent(string leaderboardId, Dictionary<string,object> scoreReport)
	{
		if(leaderboardId != id)
		{
			return;
		}
		SetPending(false);
		if(onScoreSubmittedSucceeded != null)
		{
			onScoreSubmittedSucceeded(this);
		}
	}
	
	/// <summary>
	/// Every enabled leaderboard raises onScoreSubmittedFailed for a failure on any id. Pending
	/// stays set, so the score is retried on the next sign-in or submission.
	/// </summary>
	private void submitScoreFailedEvent(string leaderboardId, string error)
	{
		if(onScoreSubmittedFailed != null)
		{
			onScoreSubmittedFailed(this);
		}
	}
	
	public bool isPending()
	{
		return ObscuredPlayerPrefs.GetBool(Key() + ".Pending", false);
	}
	
	public void SetPending(bool pending)
	{
		ObscuredPlayerPrefs.SetBool(Key() + ".Pending", pending);
	}
	
	public override void SubmitScore(int s)
	{
		base.SubmitScore(s);
		
		// Only a submission the base class marks as best sets Pending, but a lower score still
		// triggers a resubmission of an earlier pending best.
		if(isBestScore)
		{
			SetPending(true);
		}
		
		SubmitPendingScore();
	}

	public void SubmitPendingScore()
	{
		if(Manager<GameServicesManager>.instance.isSignedIn() && isPending())
		{
			// Sends the stored best score, not the score just played.
			PlayGameServices.submitScore(id, BestScore(), string.Empty);
		}
	}
	
	public void ShowLeaderboard()
	{
		PlayGameServices.showLeaderboard(id);
	}
}

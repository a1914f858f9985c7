/*
 * While enabled, unlocks on Leaderboard events. On a score change, the current score must equal
 * the threshold exactly and the last score must already reach it.
 */
using UnityEngine;

public class AchievementDoubleScore : Achievement
{
	public int score;
	
	private void OnEnable()
	{
		Leaderboard.onScoreChanged += OnScoreChanged;
		Leaderboard.onBeforeSubmitScore += OnBeforeSubmitScore;
	}
	
	private void OnDisable()
	{
		Leaderboard.onScoreChanged -= OnScoreChanged;
		Leaderboard.onBeforeSubmitScore -= OnBeforeSubmitScore;
	}
	
	private void OnScoreChanged(Leaderboard leaderboard)
	{

		if(!isUnlocked() && leaderboard.Score() == score && leaderboard.LastScore() >= score)
		{
			UnlockAchievement();
		}
	}
	
	private void OnBeforeSubmitScore(Leaderboard leaderboard)
	{
		// Before submission, reaching the threshold is enough, so a score of 120 against 100
		// unlocks here.
		if(!isUnlocked() && leaderboard.Score() >= score && leaderboard.LastScore() >= score)
		{
			UnlockAchievement();
		}
	}
}

/*
 * Unlocks on Level events: on a score change when the current score equals the threshold exactly,
 * and after submission when the best score reaches it. Each check can be switched off in the
 * inspector.
 */
using UnityEngine;

public class AchievementScore : Achievement
{
	public int score;

	public bool checkOnScoreUpdate = true;
	public bool checkOnScoreSubmitted = true;
	
	private void OnEnable()
	{
		Level.onScoreChanged += OnScoreChanged;
		Level.onAfterSubmitScore += OnAfterSubmitScore;
	}
	
	private void OnDisable()
	{
		Level.onScoreChanged -= OnScoreChanged;
		Level.onAfterSubmitScore -= OnAfterSubmitScore;
	}
	
	private void OnScoreChanged(Level level)
	{
		if(checkOnScoreUpdate && !isUnlocked() && level.Score() == score)
		{
			UnlockAchievement();
		}
	}

	private void OnAfterSubmitScore(Level level)
	{
		if(checkOnScoreSubmitted && !isUnlocked() && level.BestScore() >= score)
		{
			UnlockAchievement();
		}
	}
}

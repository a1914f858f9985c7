/*
 * After each level score submission, unlocks once LevelManager's games-played count reaches
 * gamesPlayed.
 */
using UnityEngine;

public class AchievementGamesPlayed : Achievement
{
	public int gamesPlayed;
	
	private void OnEnable()
	{
		Level.onAfterSubmitScore += OnAfterSubmitScore;
	}
	
	private void OnDisable()
	{
		Level.onAfterSubmitScore -= OnAfterSubmitScore;
	}

	private void OnAfterSubmitScore(Level level)
	{
		if(LevelManager.instance.GamesPlayed() >= gamesPlayed)
		{
			UnlockAchievement();
		}
	}
}

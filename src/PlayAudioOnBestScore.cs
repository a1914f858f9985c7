/*
 * Plays this component's audio on each Leaderboard.onBestScoreUpdate, subscribed only while
 * enabled.
 */
using UnityEngine;

public class PlayAudioOnBestScore : PlayAudioClip {
	void OnEnable() {		
		Leaderboard.onBestScoreUpdate += OnBestScoreUpdate;
	}
	
	void OnDisable() {
		Leaderboard.onBestScoreUpdate -= OnBestScoreUpdate;
	}
	
	void OnBestScoreUpdate(Leaderboard leaderboard) {
		PlayAudio();
	}
}

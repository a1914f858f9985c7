/*
 * Shows the prefix plus the current level's best score on a sibling UILabel, refreshed on enable,
 * start and every best-score event.
 */
using UnityEngine;

public class UILabelBestScore : MonoBehaviour {
	public string prefix = string.Empty;

	void Start() {
		OnBestScoreUpdate();
	}

	void OnEnable() {
		OnBestScoreUpdate();
		Leaderboard.onBestScoreUpdate += OnBestScoreUpdate;
	}

	void OnDisable() {
		Leaderboard.onBestScoreUpdate -= OnBestScoreUpdate;
	}

	/// <summary>
	/// Matches the event signature, ignores the passed leaderboard, and reads the current level
	/// instead.
	/// </summary>
	void OnBestScoreUpdate(Leaderboard leaderboard) {
		OnBestScoreUpdate();
	}

	void OnBestScoreUpdate() {
		UILabel label = GetComponent<UILabel>();
		if(label != null) {
			label.text = prefix + Level.current.PrettyBestScore();
		}
	}
}

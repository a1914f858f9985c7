/*
 * Shows prefix plus the current level's in-progress score, formatted by its leaderboard, on enable
 * and on each Level.onScoreChanged.
 */
using UnityEngine;

public class UILabelScore : MonoBehaviour {

    public string prefix = string.Empty;

    public UILabel target;

	void OnEnable()
	{
		UpdateLabel();
        Level.onScoreChanged += OnScoreChanged;
	}
	
	void OnDisable()
	{
        Level.onScoreChanged -= OnScoreChanged;
	}
	
    void OnScoreChanged(Level level)
	{
		UpdateLabel();
	}
	
	void UpdateLabel()
	{
		if(target == null)
		{
			// Falls back to a UILabel on the same object.
			target = GetComponent<UILabel>();
		}

		if(target != null)
		{
            target.text = prefix + Level.current.PrettyScore();
		}
	}
}

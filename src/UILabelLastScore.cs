/*
 * Shows prefix plus the current level's last saved score, formatted by its leaderboard, on enable
 * and after each level score submit.
 */
using UnityEngine;

public class UILabelLastScore : MonoBehaviour {

    public string prefix = string.Empty;

    public UILabel target;

	void OnEnable()
	{
		UpdateLabel();

        Level.onAfterSubmitScore += OnAfterSubmitScore;
	}
	
	void OnDisable()
	{
        Level.onAfterSubmitScore -= OnAfterSubmitScore;
    }

	void OnAfterSubmitScore(Level level)
	{
		UpdateLabel();
	}
	
	void UpdateLabel()
	{
		// Falls back to a UILabel on the same object; if there is none, the update is skipped.
		if(target == null)
		{
			target = GetComponent<UILabel>();
		}

		if(target != null)
		{
            target.text = prefix + Level.current.PrettyLastScore();
		}
	}
}

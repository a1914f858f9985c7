/*
 * After every submit from any Leaderboard, shows targetTrue and hides targetFalse when that submit
 * set a new best, and does the reverse otherwise.
 */
using UnityEngine;

public class OnBestScoreActivate : MonoBehaviour {

    public GameObject targetTrue;
    public GameObject targetFalse;

    void OnEnable()
    {
        // Listens only while enabled, so submits made while disabled leave the targets as they
        // were.
        Leaderboard.onAfterSubmitScore += OnAfterSubmitScore;
    }

    void OnDisable()
    {
        Leaderboard.onAfterSubmitScore -= OnAfterSubmitScore;
    }

    void OnAfterSubmitScore(Leaderboard leaderboard)
    {
        if (leaderboard.isBestScore)
        {
            targetTrue.SetActive(true);
            targetFalse.SetActive(false);

        }
        else
        {
            targetTrue.SetActive(false);
            targetFalse.SetActive(true);
        }
    }
}

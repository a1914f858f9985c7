/*
 * Holds a game services leaderboard, a target object and a flag; enabling it calls
 * OnBestScoreUpdate.
 */
using UnityEngine;

public class LeaderboardOnScoreSaved : MonoBehaviour {

    public GameServicesLeaderboard leaderboard;
    public GameObject obj;
    public bool active = true;

    void OnEnable()
    {
        OnBestScoreUpdate();
    }

    void OnBestScoreUpdate()
    {

    }
}

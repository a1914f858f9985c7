/*
 * Holds a GameServicesLeaderboard reference set in the inspector.
 */
using UnityEngine;

public class UILeaderboardScore : MonoBehaviour
{
	public GameServicesLeaderboard leaderboard;
	
	void OnEnable()
	{
		
	}
	
	void Update()
	{
	}
}

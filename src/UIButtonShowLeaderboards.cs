/*
 * On click, asks the game services manager to show all leaderboards.
 */
using UnityEngine;

public class UIButtonShowLeaderboards : MonoBehaviour
{
    void OnClick()
    {
        Manager<GameServicesManager>.instance.ShowLeaderboards();
    }
}

/*
 * Button handler with empty Start and OnClick, so clicking it has no effect.
 */
using UnityEngine;

public class UIButtonShowLeaderboard : MonoBehaviour
{
    void Start()
    {
		
    }

    void OnClick()
    {
		
    }
}

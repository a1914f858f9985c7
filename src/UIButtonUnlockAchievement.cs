/*
 * On click, uses Invoke to unlock the achievement named by name, delay seconds later.
 */
using UnityEngine;

public class UIButtonUnlockAchievement : MonoBehaviour
{
    public string name = string.Empty;
    public float delay = 2f;

	void UnlockAchievement ()
    {
        Manager<AchievementManager>.instance.UnlockAchievement(name);
	}
	
	void OnClick ()
    {        
        Invoke("UnlockAchievement", delay);
	}
}

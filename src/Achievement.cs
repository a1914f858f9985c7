/*
 * Represents one game-services achievement as a component. UnlockAchievement returns early if the
 * in-memory flag is set; otherwise it stores a local unlocked flag in ObscuredPlayerPrefs and asks
 * PlayGameServices to unlock the id. The in-memory flag changes only through SetUnlocked, which
 * this class never calls itself.
 */
using UnityEngine;

public class Achievement : MonoBehaviour
{
	public string id = string.Empty;
	public string name = string.Empty;
	
	[HideInInspector]
    public string description = string.Empty;

	private bool _isUnlocked = false;
	
	void Awake()
	{
		FormatId();
	}
	
	public void FormatId()
	{
	}
	
	public void SetUnlocked(bool v)
	{
		_isUnlocked = v;
	}
	
	public bool isUnlocked()
	{
		return _isUnlocked;
	}

	public bool isUnlockedLocally()
	{
		// For an id of "a1" the key is "achievement.a1.unlocked", and a missing key reads as
		// false.
		return ObscuredPlayerPrefs.GetBool("achievement." + id.ToString() + ".unlocked", false);
	}
	
	public void UnlockLocally()
	{
		if(!isUnlockedLocally())
		{
			ObscuredPlayerPrefs.SetBool("achievement." + id.ToString() + ".unlocked", true);
			ObscuredPlayerPrefs.Save();
		}
	}
	
	public void UnlockAchievement()
	{
		UnlockAchievement(true);
	}
	
	public void UnlockAchievement(bool showsCompletionNotification)
	{
		if(isUnlocked()) 
		{
			if (Debug.isDebugBuild) Debug.Log("AlreadyUnlocked: " + name);
			return;
		}
		
		UnlockLocally();

		if (Debug.isDebugBuild) Debug.Log("UnlockAchievement: " + name);
		PlayGameServices.unlockAchievement(id, showsCompletionNotification);
	}
}

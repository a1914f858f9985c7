/*
 * Collects the active, enabled Achievement components under this object and keeps their unlocked
 * flags in step with Google Play Games. An unlock success from GPGManager, or a
 * ReportAchievementFinished call, marks the matching achievement unlocked, re-reads all
 * achievement metadata and raises onUnlockAchievementSucceeded. A successful sign-in also re-reads
 * the metadata. Lookups by id or name walk the collected list in order and return the first match.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementManager : Manager<AchievementManager> 
{
	public List<Achievement> achievements = new List<Achievement>();
	List<GPGAchievementMetadata> achievementsMetadata = new List<GPGAchievementMetadata>();
	
	public delegate void OnUnlockAchievementSucceededHandler(Achievement achievement);
	public static event OnUnlockAchievementSucceededHandler onUnlockAchievementSucceeded;
	
	private void Init()
	{
		// Until this fills achievements, every id or name lookup returns null.
		LoadLocalAchievements();
	}
	
	private void LoadLocalAchievements()
	{
		// Passing true also returns components on inactive children, which the check below then
		// drops.
		Achievement[] childAchievements = this.GetComponentsInChildren<Achievement>(true);
		foreach(Achievement achievement in childAchievements)
		{
			// activeSelf looks only at the achievement's own object, not its parents, so an
			// achievement under an inactive parent still counts if its own object is active.
			if(achievement.gameObject.activeSelf && achievement.enabled)
			{
				achievements.Add(achievement);
			}
		}
	}
	
	void OnEnable()
	{
		GPGManager.unlockAchievementSucceededEvent += UnlockAchievementSucceededEvent;
		GameServicesManager.onAuthenticationSucceeded += OnAuthenticationSucceeded;
	}

	void OnDisable()
	{
		GPGManager.unlockAchievementSucceededEvent -= UnlockAchievementSucceededEvent;
		GameServicesManager.onAuthenticationSucceeded -= OnAuthenticationSucceeded;
	}
	
	public bool Exists(Achievement achievement)
	{
		foreach (Achievement a in achievements) 
		{
			// Matching is by id only, so any other component that shares the id counts as
			// existing.
			if (achievement.id == a.id)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Marks the achievement with this id unlocked by the same path as an unlock success reported
	/// by the service.
	/// </summary>
	public void ReportAchievementFinished(string id)
	{
		if (Debug.isDebugBuild) Debug.Log("AchievementManager: ReportAchievementFinished: " + id);
		
		Achievement achievement = AchievementFromId(id);
		
		UnlockAchievementSucceeded(achievement);
			
	}

	private void UnlockAchievementSucceededEvent(string id, bool newly)
	{
		if (Debug.isDebugBuild) Debug.Log("AchievementManager: UnlockAchievementSucceededEvent: " + id);
		
		Achievement achievement = AchievementFromId(id);
		
		// An id without a collected achievement, such as a disabled one, is skipped.
		if (achievement != null) UnlockAchievementSucceeded(achievement);
	}
	
	/// <summary>
	/// UpdateUnlockedAchevements only ever sets flags to true, so the flag set here survives the
	/// metadata refresh that follows.
	/// </summary>
	private void UnlockAchievementSucceeded(Achievement achievement)
	{
		achievement.SetUnlocked(true);
		UpdateAchievements();
		
		if (Debug.isDebugBuild) Debug.Log("AchievementManager: UnlockAchievementSucceeded: " + achievement.name);
		if (onUnlockAchievementSucceeded != null) onUnlockAchievementSucceeded(achievement);
	}
	
	private void OnAuthenticationSucceeded()
	{
		UpdateAchievements();
	}

	public Achievement AchievementFromId(string id)
	{
		foreach (Achievement achievement in achievements) {
			if (id == achievement.id) return achievement;
		}
		
		Debug.LogWarning("AchievementManager: CANNOT FIND ACHIEVEMENT: " + id);
		return null;
	}
	
	public Achievement AchievementFromName(string name)
	{
		foreach (Achievement achievement in achievements) {
			if (name == achievement.name) return achievement;
		}
		
		// Unlike AchievementFromId, a failed name lookup logs no warning.
		return null;
	}
	
	private void UpdateAchievements()
	{	
		if (Debug.isDebugBuild) Debug.Log("AchievementManager: Updating Achievements");
		// Replaces the cached metadata list with a fresh copy from the service before it is
		// applied.
		achievementsMetadata = PlayGameServices.getAllAchievementMetadata();
		UpdateUnlockedAchevements();
	}
	
	public void UpdateUnlockedAchevements()
	{
		foreach(GPGAchievementMetadata achievementMetaData in achievementsMetadata)
		{
			// Each metadata id with no collected achievement logs a warning from AchievementFromId
			// and is then skipped.
			Achievement achievement = AchievementFromId(achievementMetaData.achievementId);
			
			// Only entries with state 0 copy the service description and set the flag, so other
			// achievements keep their old description and flag.
			if (achievement != null && achievementMetaData.state == 0) 
			{
				achievement.description = achievementMetaData.achievementDescription;
				achievement.SetUnlocked(true);
			}
		}
		
		LogAchievements();
	}
	
	public void LogAchievements()
	{
		if (Debug.isDebugBuild) {
			Debug.Log("ACHIEVEMENTS");
			foreach (Achievement achievement in achievements) {
				Debug.Log(achievement.name);
				Debug.Log(achievement.id);
				Debug.Log("isUnlocked:" + achievement.isUnlocked());
			}
		}
	}
	
	public void UnlockAchievement(string name)
	{
		Achievement achievement = AchievementFromName(name);
		UnlockAchievement(achievement);
	}
	
	public void UnlockAchievement(Achievement achievement)
	{
		UnlockAchievement(achievement, true);
	}
	
	public void UnlockAchievement(Achievement achievement, bool showCompletionNotification)
	{
		// The achievement itself writes the local flag and calls the service.
		achievement.UnlockAchievement(showCompletionNotification);
	}

	public void IncrementAchievement(Achievement achievement, int numSteps)
	{
		// Incrementing and revealing go straight to the service by id and leave the local and
		// in-memory unlocked flags as they are.
		PlayGameServices.incrementAchievement(achievement.id, numSteps);
	}
	
	public void RevealAchievement(Achievement achievement)
	{
		PlayGameServices.revealAchievement(achievement.id);
	}
}

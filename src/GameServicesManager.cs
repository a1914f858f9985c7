/*
 * Initializes Google Play Games and starts sign-in on Start, then relays the service's
 * authentication results as its own parameterless static events. Asking to show leaderboards or
 * achievements while signed out starts authentication instead of opening the UI, so the player
 * must ask again after signing in.
 */
using UnityEngine;

public class GameServicesManager : Manager<GameServicesManager> 
{
	public delegate void AuthenticationFailedHandler();
	public static event AuthenticationFailedHandler onAuthenticationFailed;
	
	public delegate void AuthenticationSucceededHandler();
	public static event AuthenticationSucceededHandler onAuthenticationSucceeded;

	void Start()
	{
		PlayGameServices.init(null, false, true, true);
		Authenticate();
	}
	
	void OnEnable()
	{	
		GPGManager.authenticationSucceededEvent += AuthenticationSucceeded;
		GPGManager.authenticationFailedEvent += AuthenticationFailed;
	}
	
	void OnDisable()
	{	
		GPGManager.authenticationSucceededEvent -= AuthenticationSucceeded;
		GPGManager.authenticationFailedEvent -= AuthenticationFailed;
	}
	
	/// <summary>
	/// The error text is dropped; listeners learn only that authentication failed.
	/// </summary>
	private void AuthenticationFailed(string e)
	{
		if(onAuthenticationFailed != null)
		{
			onAuthenticationFailed();
		}
	}
	
	private void AuthenticationSucceeded()
	{
		// The parameterless overload forwards an empty string, which the handler ignores.
		AuthenticationSucceeded(string.Empty);
	}
	private void AuthenticationSucceeded(string e)
	{
		if (Debug.isDebugBuild) Debug.Log("GameServicesManager: AuthenticationSucceeded"); 
		
		if(onAuthenticationSucceeded != null)
		{
			onAuthenticationSucceeded();
		}
	}
	
	public bool isSignedIn()
	{
		return PlayGameServices.isSignedIn();
	}
	
	public static void Authenticate()
	{
		PlayGameServices.authenticate();
	}
	
	public void ShowLeaderboards()
	{
		if (Debug.isDebugBuild) Debug.Log("IS SIGNED IN:" + isSignedIn());
		if(!isSignedIn()) 
		{
			Authenticate();
		}
		else
		{
			PlayGameServices.showLeaderboards();
		}
	}
	
	public void ShowAcheievements()
	{
		if(!isSignedIn()) 
		{
			Authenticate();
		}
		else
		{
			PlayGameServices.showAchievements();
		}
	}
}

using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Because of ExecuteInEditMode, Start also runs in the editor, so the Apple Id error shows up
/// without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class ReviewManager: Manager<ReviewManager> {
	//A delegate can be defined anywhere but is usually attached to the manager that either fires off the event or receives the event.
	public delegate void OnReviewedHandler();
	//Here we create a instance for the delegate called OnReviewed
	public static event OnReviewedHandler onReviewed;

	public string bundleName;
	public string title = "Rate BUNDLE_NAME?";
	public string message = "Would you like to rate BUNDLE_NAME 5 stars?";
	public string button1 = "Yes";
	public string button2 = "No";
	public string appleId = "Change me!";
	public int maxAskCount = 3;
	public int minBestScore = 5;
	public int minGamesPlayed = 10;

	// Title and message take into account the BundleName
	public string Title(){
		return FormatText (title);
	}

	public string Message(){
		return FormatText (message);
	}

	public string FormatText(string text){
		string s = text;
		s = s.Replace ("BUNDLE_NAME", bundleName);
		// STORE_NAME is always replaced with the Google Play name, whatever the platform.
		s = s.Replace ("STORE_NAME", "Google Play Store");

		return s;
	}

	void Start () {
		if (appleId == "Change me!") {
			Debug.LogError("Review Manager: No Apple Id found!");
		}
	}

	void OnEnable () {
		// Listen for all dialog buttons
		EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClickedEvent;
		EtceteraAndroidManager.askForReviewDontAskAgainEvent += OnDontShowAgain;
	}
	void OnDisable () {
		// Remove all event handlers
		EtceteraAndroidManager.alertButtonClickedEvent -= AlertButtonClickedEvent;
		EtceteraAndroidManager.askForReviewDontAskAgainEvent -= OnDontShowAgain;
	}

	void AlertButtonClickedEvent( string s )
	{
		//anything that contains 'yes' or 'Yes'
		if (s.Contains("yes") || s.Contains("Yes")) {
			EtceteraAndroid.openReviewPageInPlayStore(false);
			// Cancel the cleanup if leaving the app
			CancelInvoke ("OnReviewed");
			// Marks the app as reviewed 2 seconds after the store opens. Cancelling any pending
			// call first means repeated Yes taps save only once.
			Invoke("OnReviewed", 2f);
		}
	}

	void OnRemindMeLater() {
		// Do nothing. Ask for review later
	}

	void OnReviewed() {
		SetHasBeenReviewed (true);
	}

	public void SetHasBeenReviewed(bool value){
		ObscuredPlayerPrefs.SetBool ("ReviewManager.HasBeenReviewed", value);
		// Saved at once so the flag survives if the app is killed while the user is in the store.
		ObscuredPlayerPrefs.Save ();

		// Dispatches the OnReviewed event.
		// Classes listening for this delegate will get informed
		if (value && onReviewed!=null)
			onReviewed ();
	}




	// How many times has the app asked for a review. 
	public int AskCount(){
		return ObscuredPlayerPrefs.GetInt("ReviewManager.AskCount", 0);
	}

	public void AddAskCount(){
		AddAskCount (1);
	}

	public void AddAskCount(int value){
		SetAskCount (AskCount () + value);
	}

	public void SetAskCount(int value){
		ObscuredPlayerPrefs.SetInt ("ReviewManager.AskCount", value);
	}
	
	// Has the user rated the app during this installation
	public bool HasBeenReviewed(){
		return ObscuredPlayerPrefs.GetBool ("ReviewManager.HasBeenReviewed", false);
	}

	public void SetAskForReviewAtGame(int value){
		ObscuredPlayerPrefs.SetInt ("ReviewManager.AskForReviewAtGame", value);
	}

	public int AskForReviewAtGame(){
		// Until the first prompt, this defaults to minGamesPlayed, so nobody is asked before 10
		// games.
		return ObscuredPlayerPrefs.GetInt ("ReviewManager.AskForReviewAtGame", minGamesPlayed);
	}

	void OnDontShowAgain()
	{
		// Once this is false, AskForReview never prompts again on this install.
		ObscuredPlayerPrefs.SetBool ("ReviewManager.AskForReviewEnabled", false);
	}

	// Ask for a review. Returns true if asked and false if skipped
	public bool AskForReview(){
		return AskForReview (0.1f);
	}

	/// <summary>
	/// Offline, this returns false without touching any counters.
	/// </summary>
	public bool AskForReview (float wait) {
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return false;
		}
		
		Level currentLevel = Level.current;
		
		int askCount = AskCount ();
		int bestScore = currentLevel.BestScore ();
		int gamesPlayed = LevelManager.instance.GamesPlayed ();
		int atGames = AskForReviewAtGame ();
		bool isBestScore = currentLevel.leaderboard.isBestScore;
		
		// User hasn't reviewed the app
		bool hasReviewed = HasBeenReviewed ();
		
		// User chose not to be asked again
		bool isEnabled = ObscuredPlayerPrefs.GetBool ("ReviewManager.AskForReviewEnabled", true);
		
		// The check uses <=, so with maxAskCount 3 the prompt can appear at counts 0 to 3, four
		// times in all.
		if (askCount <= maxAskCount && !hasReviewed && bestScore >= minBestScore && 
		    isBestScore && gamesPlayed >= atGames && isEnabled) {
			AddAskCount ();
			// Pushes the next prompt back. For example, asked at game 12 with minGamesPlayed 10,
			// the next chance is at game 22.
			SetAskForReviewAtGame (gamesPlayed + minGamesPlayed);

			// Slight delay before asking so that the alert window has time to hide
			Invoke("AskForReviewNow", wait);
			
			// Returns true if asked
			return true;
		}
		
		// Returns false if not asked
		return false;
	}

	public void AskForReviewNow(){
		AskForReviewNow (Title (), Message ());
	}

	public void AskForReviewNow (string title, string message){
		AskForReviewNow (title, message, button1, button2);
	}

	public void AskForReviewNow (string title, string message, string button1, string button2){
		// The ask count was already incremented by AskForReview. If the connection drops before
		// this runs, the attempt is still used up.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			EtceteraAndroid.showAlert ("No Connection", "Please connect to the internet", "Ok");
		} else {
			title = FormatText (title);
			message = FormatText (message);

			EtceteraAndroid.showAlert (title, message, button1, button2);
		}
	}
}

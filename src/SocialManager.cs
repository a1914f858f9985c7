/*
 * Builds a share message from templates and opens the Android native share intent, optionally with
 * a fresh screenshot. ShareDialog hides the ad banner, and a coroutine polls until the capture
 * file appears. Then the banner is shown again and the message and image path are shared.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;

[ExecuteInEditMode]
public class SocialManager: Manager<SocialManager> {
	public Diffusion diffusion;
	public string hashtag;
	public string bundleName;
	private string imagePath;
	
	public string message = "I scored LASTSCORE on HASHTAG. My best is BESTSCORE! iOS - IOSURL Android - ANDROIDURL";
	public string bestMessage = "BESTSCORE! New top score on HASHTAG. Can you beat my score? iOS - IOSURL Android - ANDROIDURL";

 	// Sample
	public string iosURL = "https://itunes.apple.com/app/sample-game/id000000000";
	public string androidURL = "https://play.google.com/store/apps/details?id=com.example.samplegame";

	public bool takeScreenShot = true;
	public string screenShotName = "ScreenShot.png";

	public void Start() {
		// An empty hashtag is derived from bundleName; for example, "Sample Game" becomes
		// "#samplegame".
		if (hashtag == string.Empty)
			hashtag = CreateHashtag (bundleName);

		if (Application.isPlaying && Debug.isDebugBuild) {
			Debug.Log ("ReviewManager Message: " + Message ());
		}
	}

	void OnEnable () {
	}
	void OnDisable () {
	}
	
	void AlertButtonClickedEvent( string s )
	{
	}

	public string CreateHashtag(string n){
		string s = n;
		s = s.Replace (" ", string.Empty);
		s = "#" + s.ToLower();

		return s;
	}

	public string Message(){
		string s = string.Empty;

		if (Level.current.leaderboard.isBestScore) {
			s = bestMessage;
		} else {
			s = message;
		}

		s = s.Replace ("BUNDLENAME", bundleName );
		s = s.Replace ("BESTSCORE", Level.current.PrettyBestScore());
		s = s.Replace ("LASTSCORE", Level.current.PrettyLastScore());

		s = s.Replace ("IOSURL", iosURL);
		s = s.Replace ("ANDROIDURL", androidURL);

		s = s.Replace ("HASHTAG", hashtag);

		return s;
	}

	public static string TakeScreenShot(string n){
		Application.CaptureScreenshot (n);
		// The returned path is the file that the coroutine below waits for.
		return Application.persistentDataPath + "/" + n;
	}

	IEnumerator TakeScreenShot (string n, Action<string> onComplete){
		float t = 0;
		float timeout = 1.5f;

		// imagePath holds the previous capture's path, or null before the first share. Deleting it
		// stops the existence check below from finding an old file.
		if (File.Exists(imagePath)) {
			// If file exists delete it
			File.Delete(imagePath);
		}

		string path = TakeScreenShot (n);

		// Polls every 0.1 s until the file exists or t passes about 1.5 s. onComplete still
		// receives the path if the file never appeared.
		while (!File.Exists (path) && t <= timeout) {
			t += .1f;
			yield return new WaitForSeconds(.1f);
		}
		
		onComplete (path);
	}

	public void ShareDialog(){
		// The banner is hidden so it stays out of the screenshot. It is shown again once the
		// capture completes, or at once when no screenshot is taken.
		AdManager.instance.HideBanner ();

		if (takeScreenShot)
			StartCoroutine(this.TakeScreenShot(screenShotName, (path) => {
			// Kept so the next capture deletes this file first.
			imagePath = path;
			AdManager.instance.ShowBanner();
			EtceteraAndroid.shareWithNativeShareIntent(Message(), bundleName, "Share with...", imagePath);
			
		}));
		else {
			AdManager.instance.ShowBanner();
			EtceteraAndroid.shareWithNativeShareIntent(Message(), bundleName, "Share with...", null);
		}
	}

	public void Share(){
	}

	public void PostToFacebook(){
	}

	public void PostToTwitter(){
	}
}

/*
 * Sends screen views and events to the Google Analytics Measurement Protocol. Each one builds a
 * collect URL with the screen size, app fields, tracking id and a per-install client id, then
 * fires a WWW request in a coroutine that only logs the outcome. Start must run before anything is
 * logged, because it sets the tracking id, screen size and client id used in every URL. The client
 * id is generated once and kept in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;

[ExecuteInEditMode]
public class GoogleAnalytics : Manager<GoogleAnalytics>
{
	public string trackingIdIOS;
	public string trackingIdAndroid;
	public string bundleName;
	public string bundleVersion;
	public string bundleIdentifier;
	private string trackingID;
	string screenRes;
	string clientID;
	
	private void Start()
	{
		// The Android tracking id is used on every platform.
		trackingID = trackingIdAndroid;
		screenRes = Screen.width + "x" + Screen.height; 
		clientID = GetUniqueID();
		// Sends a first screen view once the fields above are set.
		GoogleAnalytics.instance.LogScreen("Start Menu");
	}
	
	public static string NewUniqueID()
	{
		System.Random rnd = new System.Random();
		System.DateTime EpochStart = new System.DateTime(1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
        System.TimeSpan UnixTime = System.DateTime.UtcNow - EpochStart;
		// Joins the language, the platform, hex seconds since the epoch constant above, hex
		// Time.time in microseconds, and a hex random number below 1,000,000,000, separated by
		// dashes.
		string id = Application.systemLanguage + "-" + // Language
					Application.platform + "-" + 
					String.Format("{0:X}",Convert.ToInt32(UnixTime.TotalSeconds)) + "-" +
					String.Format("{0:X}",Convert.ToInt32(Time.time*1000000)) + "-" +
					String.Format("{0:X}",rnd.Next(1000000000));
		Debug.Log("Generated Unique ID: " + id);
		return id;

	}

	public static string GetUniqueID()
	{
		string key = "UniqueID"; // The key this value is stored under. 
		string id = string.Empty;
		
		// Once saved, the same id is reused across launches for as long as the key exists.
		if (PlayerPrefs.HasKey(key)) {
            id =  PlayerPrefs.GetString(key); 
		} else {
			id = NewUniqueID();
			PlayerPrefs.SetString(key, id);
			PlayerPrefs.Save();
		}
		
		print("Unique ID: " + id);
	
		return id;
	}
	
	
	void OnApplicationQuit()
	{
		PlayerPrefs.Save();
	}
	
	public void LogScreen(string title) 
	{
		// LogScreen checks only enabled, while LogEvent also returns when trackingID is empty.
		if(!this.enabled) return;
		if (Debug.isDebugBuild) Debug.Log("Google Analytics: Log Screen: " + title);
		
		// Only the title, bundle name and client id are escaped; the other fields go into the URL
		// unchanged.
		title = WWW.EscapeURL(title);
		var url = "http://www.google-analytics.com/collect?v=1&ul=en-us&t=appview&sr=" + screenRes + "&an=" + WWW.EscapeURL(bundleName) + "&a=448166238&tid=" + trackingID + "&aid=" + bundleIdentifier + "&cid=" + WWW.EscapeURL(clientID) + "&_u=.sB&av=" + bundleVersion + "&_v=ma1b3&cd=" + title + "&qt=2500&z=185";
		StartCoroutine(Process(new WWW(url)));
	}
 
	public void LogEvent(string category)
	{
		LogEvent(category, string.Empty);
	}
	
	public void LogEvent(string category, string  action) 
	{
		LogEvent(category, action, string.Empty);
	}
 
    public void LogEvent(string category, string  action, string label) 
	{
		LogEvent(category, action, label, 0);
	}
	
	public void LogEvent(string category, string  action, string label, int value) 
	{
		if(!this.enabled) return;
		if(trackingID == string.Empty) return;
		
		label = WWW.EscapeURL(label);
		action = WWW.EscapeURL(action);
		category = WWW.EscapeURL(category);
		// The shorter overloads pass an empty label and a value of 0, which is sent as ev.
		var valueS = WWW.EscapeURL(value.ToString());
		var url = "http://www.google-analytics.com/collect?v=1&ul=en-us&t=event&sr=" + screenRes + "&an=" + WWW.EscapeURL(bundleName) + "&a=448166238&tid=" + trackingID + "&aid=" + bundleIdentifier + "&cid=" + WWW.EscapeURL(clientID) + "&_u=.sB&av=" + bundleVersion + "&_v=ma1b3&ec=" + category + "&el=" + label + "&ev=" + valueS + "&ea=" + action + "&qt=2500&z=185";
		StartCoroutine(Process(new WWW(url)));
	}
	
	IEnumerator Process(WWW www)
	{
		// Yielding the WWW suspends the coroutine until the request completes.
		yield return www;
		
		if (www.error == null) 
		{
			// A request succeeds only if the STATUS header matches this text exactly; any other
			// status is logged as a warning.
			if(www.responseHeaders.ContainsKey("STATUS")) 
			{
				if(www.responseHeaders["STATUS"] == "HTTP/1.1 200 OK") 
				{
					if (Debug.isDebugBuild) Debug.Log("Google Analytics: Success");
				} 
				else 
				{
					Debug.LogWarning(www.responseHeaders["STATUS"]);
				}
			} 
			else 
			{
				Debug.LogWarning("Google Analytics: Failed");
			}
		} 
		else 
		{
			Debug.LogWarning(www.error.ToString());
		}
		
		// Each request is disposed once its result has been logged.
		www.Dispose();
	}
}

/*
 * Fetches rows from a spreadsheet-backed web app as JSON and sends single key/value pairs to it,
 * each through a WWW request that a coroutine polls. LoadData uses the loading flag to block
 * overlapping loads. _LoadData clears the flag on success, and _OnLoadDataFailed clears it on
 * every load failure. Load results go first to virtual hooks that subclasses can override, then to
 * static events shared by all instances. Sends run independently of loads and report only through
 * the send events.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class GSFUBase : MonoBehaviour 
{	
	public GSFUData appleWebApp;
	public GSFUData androidWebApp;

	/// <summary>
	/// Seconds, summed from frame deltas, that a pending load or send may take before it is
	/// abandoned.
	/// </summary>
	public float maxWaitTime = 10.0f;
	public bool loadOnStart = true;
	/// <summary>
	/// When true, a fresh load starts each time the application resumes from pause.
	/// </summary>
	public bool loadOnApplicationPause;

	/* Delegates and events: */	

	public static event OnSendDataFailedHandler onSendDataFailed;
	public static event OnLoadDataFailedHandler onLoadDataFailed;

	public static event OnSendDataSucceededHandler onSendDataSucceeded;
	public static event OnLoadDataSucceededHandler onLoadDataSucceeded;

	public delegate void OnLoadDataFailedHandler(string error);
	public delegate void OnLoadDataSucceededHandler(JsonData[] ssObjects);

	public delegate void OnSendDataFailedHandler(string error);
	public delegate void OnSendDataSucceededHandler();

	/* End of Delegates and events */

	private bool loading;
	private string currentStatus;
	private JsonData[] ssObjects;

	void Start()
	{
		this.loading = false;
		this.currentStatus = "Offline";

		if(this.loadOnStart)
		{
			this.LoadData();
		}
	}

	void OnApplicationPause(bool state)
	{
		// Unity passes false on resume, so the reload happens when the app comes back, not when it
		// pauses.
		if(state == false)
		{
			if(this.loadOnApplicationPause)
			{
				this.LoadData();
			}
		}
	}

	public string LoadUrl()
	{
		// Both load and save URLs are built from androidWebApp.
		return this.androidWebApp.GetDataUrl();
	}

	public void LoadData()
	{
		// A call made while a load is in flight is ignored, not queued.
		if(this.loading)
		{
			return;
		}
		this.loading = true;
		StartCoroutine(this._LoadData());
	}

	IEnumerator _LoadData()
	{
		string connectionString = this.LoadUrl();

		if(Debug.isDebugBuild)
			Debug.Log("GSFU: Connecting to webapp url: " + connectionString);

		WWW www = new WWW(connectionString);

		float elapsedTime = 0.0f;
		
		this.currentStatus = "Stablishing Connection... ";	
		
		// Polls once per frame and adds each frame's Time.deltaTime. With maxWaitTime 10 at a
		// steady 60 frames per second, the request is dropped after about 600 frames.
		while(!www.isDone)
		{
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= maxWaitTime)
			{
				OnLoadDataFailed("Max wait time reached, connection aborted.");
				yield break;
			}
			yield return null;
		}
		
		if(!www.isDone || !string.IsNullOrEmpty(www.error))
		{
			OnLoadDataFailed("Connection error after" + elapsedTime + "seconds: " + www.error);
			yield break;
		}
		
		string response = www.text;

		if(Debug.isDebugBuild)
		{
			Debug.Log("GSFU: Load Time: " + elapsedTime);
			Debug.Log("GSFU: Response: " + response);
		}	

		this.currentStatus = "Connection stablished, parsing data...";		
		
		// The server's password error arrives as a JSON string literal, quotes included, so it is
		// matched exactly before parsing.
		if(response == "\"Incorrect Password.\"")
		{
			OnLoadDataFailed("Connection error: Incorrect Password.");
			yield break;
		}

		try 
		{
			// The body must be a JSON array, and each element becomes one JsonData entry.
			this.ssObjects = JsonMapper.ToObject<JsonData[]>(response);
		}
		catch 
		{
			OnLoadDataFailed("Data error: could not parse retrieved data as json.");
			yield break;
		}

		this.currentStatus = "Data Successfully Retrieved!";	
		
		// The flag is cleared before the success hook runs, so handlers can start another load
		// right away.
		this.loading = false;
		
		OnLoadDataSucceeded(this.ssObjects);		
	}

	/// <summary>
	/// An override that skips the base call also skips the static success event.
	/// </summary>
	public virtual void OnLoadDataSucceeded(JsonData[] ssObjects)
	{
		this._OnLoadDataSucceeded(ssObjects);
	}

	public void _OnLoadDataSucceeded(JsonData[] ssObjects)
	{
		if(onLoadDataSucceeded != null)
		{
			onLoadDataSucceeded(ssObjects);
		}
	}

	public virtual void OnLoadDataFailed(string e)
	{
		this._OnLoadDataFailed(e);
	}

	public void _OnLoadDataFailed(string e)
	{
		this.currentStatus = e;
		
		Debug.LogError(e);
		
		// Clearing the flag here lets LoadData run again after any failure path, including a
		// timeout.
		this.loading = false;
		
		if(onLoadDataFailed != null)
		{
			onLoadDataFailed(e);
		}
	}

	public string SetUrl(string key, string value)
	{
		// Only key and value are escaped, and they are appended as extra query parameters to the
		// SetData URL.
		return this.androidWebApp.SetDataUrl() + "&key=" + WWW.EscapeURL(key) + "&value=" + WWW.EscapeURL(value);
	}
		
	/// <summary>
	/// Sends are not guarded by the loading flag, so several can run at once.
	/// </summary>
	public void SaveData(string key, string value)
	{
		StartCoroutine(this._SendData(key, value));
	}
	
	IEnumerator _SendData(string key, string value)
	{
		string connectionString = this.SetUrl(key, value);
		
		WWW www = new WWW(connectionString);
		
		float elapsedTime = 0.0f;
		
		while(!www.isDone)
		{
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= this.maxWaitTime)
			{
				this.OnSendDataFailed("Max wait time reached, connection aborted.");
				yield break;
			}
			yield return null;
		}
		
		if(!www.isDone || !string.IsNullOrEmpty(www.error))
		{
			this.OnSendDataFailed("Connection error after" + elapsedTime + "seconds: " + www.error);
			yield break;
		}
		
		string response = www.text;
		
		if(response.Contains("Incorrect Password"))
		{
			this.OnSendDataFailed("Connection error: Incorrect Password.");
			yield break;
		}
		
		// Success is recognised only by this marker text in the body; any other reply is reported
		// as a failure.
		if(response.Contains("RCVD OK"))
		{
			if(onSendDataSucceeded != null)
			{
				onSendDataSucceeded();
			}
			
			yield break;
		}

		this.OnSendDataFailed("Data error: unexpected response: " + response);
	}
	
	/// <summary>
	/// Unlike the load path, this is not virtual and leaves the loading flag untouched.
	/// </summary>
	public void OnSendDataFailed(string e)
	{
		this.currentStatus = e;
		
		Debug.LogError(e);
		
		if(onSendDataFailed != null)
		{
			onSendDataFailed(e);
		}
	}
}

/*
 * Drives the window flow around Level events. It registers the main windows, shows the help and
 * game windows when a level loads, and hides help when play starts. After game over it waits
 * gameOverDelay seconds, then shows the menu and either a review prompt or ads. Pausing is
 * detected by polling Time.timeScale each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : Manager<GameManager>
{
	public GameObject MenuWindow;
	public GameObject HelpWindow;
	public GameObject GameWindow;
	public GameObject PauseWindow;
	public GameObject LevelsWindow;
	
	private bool isPaused = false;
	public float gameOverDelay = 0.3f;
	
	private void Start()
	{
		Application.targetFrameRate = 60;
		
		UIWindow.AddWindow(MenuWindow);
		UIWindow.AddWindow(GameWindow);
		UIWindow.AddWindow(HelpWindow);
		UIWindow.AddWindow(PauseWindow);

		if(LevelsWindow != null)
		{
			UIWindow.Show(LevelsWindow);
		}
		else
		{
			UIWindow.Show(MenuWindow);
		}
	}
	
	private void OnEnable()
	{
		Level.onPlay += OnLevelPlay;
		Level.onLoaded += OnLevelLoaded;
		Level.onGameOver += OnLevelGameOver;
		Level.onScoreChanged += OnScoreChanged;
	}

	private void OnDisable()
	{
		Level.onPlay -= OnLevelPlay;
		Level.onLoaded -= OnLevelLoaded;
		Level.onGameOver -= OnLevelGameOver;
		Level.onScoreChanged -= OnScoreChanged;
	}
	
	private void OnScoreChanged(Level level)
	{
		// Any score of 1 or more calls Play on Level.current rather than on the level passed in.
		if(level.Score() >= 1)
		{
			Level.current.Play();
		}
	}
	
	private void OnLevelPlay(Level level)
	{
		if(HelpWindow.activeSelf)
		{
			UIWindow.Hide(HelpWindow, false);
		}
	}
	
	private void OnLevelLoaded(Level level)
	{
		List<GameObject> windows = new List<GameObject>();
		windows.Add(HelpWindow);
		windows.Add(GameWindow);
		UIWindow.Show(windows);
	}
	
	private void OnLevelGameOver(Level level)
	{
		int score = level.Score();
		GoogleAnalytics.instance.LogEvent(level.name + ".GameOver", score.ToString());
		// Invoke finds the method by its name string and counts the delay in scaled time.
		Invoke("_GameOver", gameOverDelay);
	}

	private void _GameOver()
	{
		UIWindow.Show(MenuWindow);
		
		// Ads are shown only when no review prompt was raised.
		if(!Manager<ReviewManager>.instance.AskForReview())
		{
			Manager<AdManager>.instance.ShowAds();
		}
	}
	
	public void Pause()
	{
		Time.timeScale = 0;
	}

	/// <summary>
	/// Losing focus during play only sets timeScale to 0; Update then notices this and shows the
	/// pause window.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus) 
	{
		if(Level.current.isPlaying && pauseStatus)
		{
			Pause();
		}
	}
	
	private void OnPause()
	{
		if(Level.current.isPlaying && !UIWindowTweener.isTweening)
		{
			UIWindow.Show(PauseWindow, false);
		}
	}
	
	private void OnResume()
	{
		if(Level.current.isPlaying && !UIWindowTweener.isTweening)
		{
			UIWindow.Hide(PauseWindow, false);
		}
	}
	
	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && !isPaused && Level.current.isPlaying)
		{
			Pause();
		}
	
		// Any code that sets timeScale to 0, or back to exactly 1, triggers the pause or resume
		// window; other values change nothing.
		if(Time.timeScale == 0 && !isPaused)
		{
			isPaused = true;
			OnPause();
		}
		else if(Time.timeScale == 1 && isPaused)
		{
			isPaused = false;
			OnResume();
		}
	}
}

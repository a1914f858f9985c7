/*
 * Represents one playable level: its scene, time limit, running clock and game-over state, with
 * score work passed to an attached Leaderboard. Load makes it current and loads its scene, and
 * OnLevelWasLoaded then finishes loading and raises onLoaded. Play starts the clock, and Update
 * counts time until the limit triggers GameOver, which submits the score and raises onGameOver,
 * optionally after a delay. The current level lives in LevelManager, reached through
 * Manager<LevelManager>.instance, and static events report each step.
 */
using UnityEngine;

public class Level : MonoBehaviour {

    public delegate void OnPlayHandler(Level level);
    public static event OnPlayHandler onPlay;

    public delegate void OnLoadedHandler(Level level);
    public static event OnLoadedHandler onLoaded;

    public delegate void OnChangedHandler(Level level);
    public static event OnChangedHandler onChanged;

    public delegate void OnGameOverHandler(Level level);
    public static event OnGameOverHandler onGameOver;

    public delegate void OnUpdateTimeHandler(Level level);
    public static event OnUpdateTimeHandler onTimeUpdated;

    public delegate void OnScoreChangedHandler(Level level);
    public static event OnScoreChangedHandler onScoreChanged;

    public delegate void OnAddScoreHandler(Level level, int score);
    public static event OnAddScoreHandler onAddScore;

    public delegate void OnSetScoreHandler(Level level, int score);
    public static event OnSetScoreHandler onSetScore;

    public delegate void OnBestScoreHandler(Level level);
    public static event OnBestScoreHandler onBestScore;

    public delegate void OnAfterSubmitScoreHandler(Level level);
    public static event OnAfterSubmitScoreHandler onAfterSubmitScore;

    public delegate void OnBeforeSubmitScoreHandler(Level level);
    public static event OnBeforeSubmitScoreHandler onBeforeSubmitScore;

    public delegate void OnTimeLimitReachedHandler(Level level);
    public static event OnTimeLimitReachedHandler onTimeLimitReached;

    public delegate void OnLevelFailedHandler(Level level);
    public static event OnLevelFailedHandler onLevelFailed;

    public delegate void OnLevelCompletedHandler(Level level);
    public static event OnLevelCompletedHandler onLevelCompleted;


    public string id;
    public string name;
    public string sceneName;

    public bool isLocked;

    public Leaderboard leaderboard;

    /// <summary>
    /// Seconds allowed; 0 or less means no limit, so the limit check in Update never fires.
    /// </summary>
    public float timeLimit;
    /// <summary>
    /// Seconds to wait after the limit is hit before onGameOver is raised.
    /// </summary>
    public float timeReachedDelay;

    [HideInInspector]
    public float timeElapsed;

	[HideInInspector]
	public bool isLoaded;
	[HideInInspector]
	public bool isLoading;

    [HideInInspector]
    public bool isPlaying;
    [HideInInspector]
    public bool isGameOver;

    [HideInInspector]
    public bool isTimeLimitReached
    {
        get
        {
            return timeElapsed >= timeLimit && timeLimit > 0;
        }
    }
    
    [HideInInspector]
    public float timeRemaining
    {
        get
        {
            return timeLimit - timeElapsed;
        }
    }
    
    [HideInInspector]
    public float timeElapsedPercent
    {
        get
        {
            return timeElapsed / timeLimit * 100f;
        }
    }

    [HideInInspector]
    public float timeRemainingPercent
    {
        get
        {
            // With timeLimit 60 and timeElapsed 15, timeRemaining is 45 and this gives 45 / 60 *
            // 100 = 75.
            return timeRemaining / timeLimit * 100f;
        }
    }

    public virtual void Play() {
        // A finished level ignores Play until a new load clears isGameOver in OnLevelWasLoaded.
        if (!isGameOver)
        {
            isPlaying = true;
            if (Level.onPlay != null)
                Level.onPlay(this);
        }
    }

	void Awake()
	{
        // The first level to wake becomes current, which makes LevelManager raise its change
        // event.
        if (Level.current == null)
        {
            Level.current = this;
        }
        // Falls back to a Leaderboard on the same object; every score method below calls into it.
        if (leaderboard == null)
        {
            leaderboard = GetComponent<Leaderboard>();
        }
	}

	void OnEnable()
	{
        // Only enabled levels listen, so Level.onChanged is raised for a new current level only if
        // that level is enabled.
        LevelManager.onChanged += OnChanged;
	}
	
	void OnDisable()
	{
        LevelManager.onChanged -= OnChanged;
	}

    /// <summary>
    /// Setting this raises LevelManager.onChanged every time, even when the same level is set
    /// again.
    /// </summary>
    public static Level current {
        get
        {
            return Manager<LevelManager>.instance.GetCurrent();
        }
        set
        {
            Manager<LevelManager>.instance.SetCurrent(value);
        }
    }


    public string Key()
	{
		return "Level." + id;
	}
	
	public int GamesPlayed()
	{
        return leaderboard.ScoresCount();
	}
	
	public int Score()
	{
		return leaderboard.Score();
	}

    public int LastScore()
    {
        return leaderboard.LastScore();
    }

    public int BestScore()
	{
        return leaderboard.BestScore();
	}
	
	public void AddScore(int score)
	{
        // Leaderboard.AddScore raises its own events first; Level's onAddScore and onScoreChanged
        // follow.
        leaderboard.AddScore(score);

        if (Level.onAddScore != null)
		Level.onAddScore(this, score);

		if (Level.onScoreChanged != null)
		Level.onScoreChanged(this);
	}

    public void SetScore(int score)
    {
        leaderboard.SetScore(score);

        if (Level.onSetScore != null)
            Level.onSetScore(this, score);

        if (Level.onScoreChanged != null)
            Level.onScoreChanged(this);
    }

    public float AverageScore()
	{
        return leaderboard.AverageScore();
	}
	
	public void SubmitScore()
	{
        if (Level.onBeforeSubmitScore != null)
            Level.onBeforeSubmitScore(this);

        leaderboard.SubmitScore();

        // Read after the submit, which sets isBestScore only when the score beat the previous
        // best.
        if (leaderboard.isBestScore && Level.onBestScore != null)
            Level.onBestScore(this);
	
        if (Level.onAfterSubmitScore != null)
            Level.onAfterSubmitScore(this);
    }

	public string PrettyScore()
	{
		return leaderboard.prettyScore();
    }

    public string PrettyLastScore()
    {
        return leaderboard.prettyLastScore();
    }

    public string PrettyBestScore()
	{
		return leaderboard.prettyBestScore();
    }

	public void OnChanged(Level level)
	{
        // Every enabled Level hears each LevelManager change, but only the level that became
        // current re-raises it, so Level.onChanged fires once per change.
        if (level == this)
		{
		    if (Level.onChanged != null)
		    Level.onChanged(this);
        }
	}

    /// <summary>
    /// Makes this the current level, resets its time and score and loads its scene.
    /// </summary>
    public virtual void Load()
    {
        // Current is set first so change listeners see this level, and the score is zeroed before
        // the scene starts loading.
        Level.current = this;
        timeElapsed = 0; //ResetTime
        // Marks this instance as the one OnLevelWasLoaded should finish loading.
        isLoading = true;
        SetScore(0);
        Application.LoadLevel(sceneName);
    }
	
	public virtual void GameOver()
	{
        GameOver(0);
	}

    public virtual void GameOver(float wait)
    {
		// isPlaying goes false first so Update stops counting and cannot trigger GameOver again;
		// the score is submitted at once even when the event is delayed.
		isPlaying = false;
        isGameOver = true;
		SubmitScore();
        
        if (wait > 0)
        {
            // Invoke finds OnGameOver by name, so renaming that method breaks the delayed path.
            Invoke("OnGameOver", wait);
        }
        else
        {
            OnGameOver();
        }
    }

    public virtual void OnGameOver()
    {
        if (Level.onGameOver != null)
		Level.onGameOver(this);
    }

    void OnLevelWasLoaded()
    {
        // Only a level that started a load completes it; any other level receiving the message is
        // marked not loaded.
        if (isLoading)
        {
            isGameOver = false;
            isLoading = false;
            Level.current = this;
            isLoaded = true;

            if (Level.onLoaded != null)
                Level.onLoaded(this);
        }
        else
        {
            isLoaded = false;
        }
    }

	void Update()
	{

		// Time advances only while playing at normal speed; a time scale of 0.5 or 0 stops the
		// clock entirely.
		if(isPlaying && Time.timeScale == 1)
		{
			timeElapsed += Time.deltaTime;

            if (Level.onTimeUpdated != null)
            Level.onTimeUpdated(this);


            if (timeElapsed >= timeLimit && timeLimit > 0) {


                if (Level.onTimeLimitReached != null)
                Level.onTimeLimitReached(this);


                // GameOver clears isPlaying, so this block runs once per round.
                GameOver(timeReachedDelay);
			}
		}
	}
}

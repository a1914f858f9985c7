/*
 * Keeps a score history for one leaderboard id in ObscuredPlayerPrefs, newest first, along with
 * the score in progress and totals for the session. SetScore and AddScore change the current
 * score. SubmitScore checks it against minLimit and maxLimit, saves it through SaveScore, and
 * marks isBestScore when it beats the earlier best. Scores() caches the stored list until dirty is
 * set, and the best, sum and average are cached as nullable values that SaveScore clears. Static
 * events let other code react to score changes and to each submit.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Leaderboard : MonoBehaviour {

        
    /// <summary>
    /// Part of the prefs key, so two leaderboards with the same id share one history.
    /// </summary>
    public string id = "Change ME!";
    public string name = string.Empty;
    /// <summary>
    /// The number of digits formatScore moves behind the point; 0 or less shows the integer
    /// unchanged.
    /// </summary>
    public int decimalPlaces;
    /// <summary>
    /// When true, BestScore first merges the value stored under scoreManager.bestScore into the
    /// history.
    /// </summary>
    public bool legacy = true;

    [HideInInspector]
    public bool isBestScore;

    [HideInInspector]
    public ObscuredInt _score = 0;

    [HideInInspector]
    public ObscuredInt sumOfAllScoresSession;

    [HideInInspector]
    public ObscuredInt totalScoresSubmittedSession;

    public int minLimit;
    public int maxLimit = 100000;

    public enum Ordering {
        LargerIsBetter,
        SmallerIsBetter
    }

    public Ordering ordering;

    /// <summary>
    /// Filled on demand; null means recompute from Scores().
    /// </summary>
    private int? _bestScore;
    private int? _sumOfAllScores;
    private float? _averageScore;
    /// <summary>
    /// Starts true so the first Scores() call reads from prefs.
    /// </summary>
    private bool dirty = true;
    List<int> _scores = new List<int>();


    public delegate void OnAddScoreHandler(Leaderboard leadboard, int score);
    public static event OnAddScoreHandler onAddScore;

    public delegate void OnScoreChangedHandler(Leaderboard leadboard);
    public static event OnScoreChangedHandler onScoreChanged;

    public delegate void OnAfterSubmitScoreHandler(Leaderboard leadboard);
    public static event OnAfterSubmitScoreHandler onAfterSubmitScore;

    public delegate void OnBeforeSubmitScoreHandler(Leaderboard leadboard);
    public static event OnBeforeSubmitScoreHandler onBeforeSubmitScore;

    public delegate void OnBestScoreUpdateHandler(Leaderboard leadboard);
    public static event OnBestScoreUpdateHandler onBestScoreUpdate;

    void Awake()
    {
        FormatId();
    }

    public void FormatId()
    {

    }

    void UpdateOldBestScore()
    {
        if (legacy)
        {
            int oldBestScore = GetOldBestScore();
            List<int> scores = Scores();

            // Zero counts as no stored value, which matches the default passed to GetInt.
            if (oldBestScore != 0)
            {
                // Inserts only when that exact value is missing, so repeated calls do not add it
                // again.
                if (!scores.Contains(oldBestScore))
                {
                    // Goes to the front of the cached list itself before that list is written
                    // back, so LastScore returns this old best until a real score is saved.
                    scores.Insert(0, oldBestScore);
                    ObscuredPlayerPrefs.SetIntList(Key() + ".Scores", scores);
                    ObscuredPlayerPrefs.Save();
                    dirty = true;
                    _bestScore = null;
                }
            }
        }
        
    }

    int GetOldBestScore()
    {
        return ObscuredPlayerPrefs.GetInt("scoreManager.bestScore", 0);
    }

    public string prettyScore()
    {
        return formatScore(Score());

    }

    public string prettyLastScore()
    {
        
        return formatScore(LastScore());
    }

    public string prettyBestScore()
    {
        
        return formatScore(BestScore());
    }

    public string formatScore(int score)
    {
        // Divides by ten to the power of decimalPlaces: with 2 places d goes 10 then 100, and 1234
        // becomes "12.34".
        if (decimalPlaces >= 1)
        {
            int d = 10;

            for (int i = 1; i < decimalPlaces; i++)
            {
                d = d * 10;
            }

            return ((double)score / d).ToString();
        }

        return score.ToString();

        
    }

	public void AddScore(int v)
	{
		// Adds to the unsaved current score; nothing is written to prefs until a submit.
		int score = Score() + v;
        SetScore(score);
		if (onAddScore != null)
        onAddScore(this, v);
	}

    /// <summary>
    /// Set the current score
    /// </summary>
    public void SetScore(int v)
    {
        isBestScore = false;
        _score = v;

        if (onScoreChanged != null)
        onScoreChanged(this);

    }

    public int Score()
    {
        return _score;
    }

    public float AverageScore()
    {
        if (_averageScore == null)
        {
            // Returns 0 unless there are at least two scores and their sum is positive; for
            // example 30, 50 and 70 give 150 / 3 = 50.
            if (SumOfAllScores() <= 0 || ScoresCount() <= 1) { _averageScore = 0f; } else
            _averageScore = (float)SumOfAllScores() / ScoresCount();

        }
        return _averageScore.Value;
    }

    public float AverageSessionScore()
    {
        // Same rule for this session's submits, which are held only in memory.
        if (sumOfAllScoresSession == 0 || totalScoresSubmittedSession <= 1) { return 0; }

        return (float)sumOfAllScoresSession / totalScoresSubmittedSession;
            
    }

    public string Key()
    {
        return "Leaderboard." + id;
    }

	public List<int> Scores()
	{
		// Rereads prefs only after a save has set dirty. Callers get the cached list itself, so
		// changes they make to it persist.
		if(dirty)
		{
            _scores = new List<int>(ObscuredPlayerPrefs.GetIntList(Key() + ".Scores"));
			dirty = false;
		}

		return _scores;
	}

    public int LastScore()
    {
        List<int> scores = Scores();
        // Index 0 is the most recent score because SaveScore inserts at the front.
        if (scores.Count > 0)
        {
            return scores[0];
        }

        return 0;
    }

    public int BestScore()
	{
        if (_bestScore == null)
		{
            // Starts at 0 and only better values replace it, so with no scores the best is 0, and
            // with LargerIsBetter and only negative ones too. With SmallerIsBetter the newest score
            // is the first to compare. The prefs value is merged first so it counts.
            UpdateOldBestScore();
            _bestScore = 0;

            List<int> scores = Scores();
            if (ordering == Ordering.SmallerIsBetter && scores.Count > 0)
                _bestScore = scores[0];

			foreach(int score in scores)
			{
                if (ordering == Ordering.SmallerIsBetter ? score < _bestScore : score > _bestScore)
				{
                    _bestScore = score;
				}
			}
		}

        return _bestScore.Value;
	}

	public int ScoresCount()
	{
		return Scores().Count;
	}

    public int SumOfAllScores()
	{
        if (_sumOfAllScores == null)
		{
            _sumOfAllScores = 0;

			List<int> scores = Scores();
			
            foreach(int score in scores)
			{
                _sumOfAllScores += score;
            }
		}
		
        return _sumOfAllScores.Value;
	}

    public void SubmitScore()
    {
        SubmitScore(_score);
    }

    public virtual void SubmitScore(int s)
	{
		// Scores outside minLimit..maxLimit (both ends included) are dropped without raising any
		// event.
		if(s < minLimit || s > maxLimit) { return; }

        if (onBeforeSubmitScore != null)
            onBeforeSubmitScore(this);

        // The best is read before saving, because SaveScore clears the cache and the new score
        // would then be counted in it.
        int currentBestScore = BestScore();
        SaveScore(s);
        sumOfAllScoresSession += s;
        totalScoresSubmittedSession += 1;

        // With LargerIsBetter, a best of 80 and a submit of 95 sets the best to 95 and raises
        // onBestScoreUpdate; a submit of 80 ties and does not.
        if (ordering == Ordering.LargerIsBetter)
        {
            if (s > currentBestScore)
            {
                _bestScore = s;
                OnBestScore();
            }
        }
        else if (ordering == Ordering.SmallerIsBetter)
        {

            if (s < currentBestScore)
            {
                _bestScore = s;
                OnBestScore();
            }
        }
        else
        {
            _bestScore = null;
        }

        if (onAfterSubmitScore != null)
            onAfterSubmitScore(this);
	}

    public void SaveScore(int value)
    {
        // Works on the cached list: the new score goes to the front, then the list is written and
        // prefs flushed.
        _scores = Scores();
        _scores.Insert(0, value);
        ObscuredPlayerPrefs.SetIntList(Key() + ".Scores", _scores);
        ObscuredPlayerPrefs.Save();
        // Setting dirty makes the next Scores() reread prefs, and the derived caches are dropped
        // so they include the new score.
        dirty = true;

        _bestScore = null;
        _averageScore = null;
        _sumOfAllScores = null;

    }

    void OnBestScore()
    {
        // Set before the event so listeners already see it.
        isBestScore = true;

        if (onBestScoreUpdate != null)
            onBestScoreUpdate(this);
    }
}

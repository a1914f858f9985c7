/*
 * Holds the levels found among its children and the current level in a static field, raising
 * onChanged whenever the current level is set. Load fills the list with levels whose object is
 * active and whose component is enabled, and makes the first of them current if none is.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : Manager<LevelManager> {

    public delegate void OnChangedHandler(Level level);
    public static event OnChangedHandler onChanged;

    public List<Level> levels = new List<Level>();

    private static Level current;

    void Init()
    {
        Load();
    }

    public void Load()
    {
        // The true argument includes inactive children in the search; the check below then leaves
        // them out.
        Level[] lvls = GetComponentsInChildren<Level>(true);
        foreach(Level l in lvls)
        {
            if(l.gameObject.activeSelf && l.enabled)
            {
                levels.Add(l);
            }
        }

        if(current == null)
        {
            if (levels.Count > 0)
                SetCurrent(levels[0]);
        }
    }

	public void SetCurrent(Level level)
	{
		current = level;

		if(onChanged != null)
		onChanged(level);
	}
	
	public Level GetCurrent()
	{
		return current;
	}
	
	public int GamesPlayed()
	{
		int games = 0;
		
		foreach(Level level in levels)
		{
			games += level.GamesPlayed();
		}
		
		return games;
	}

}

/*
 * Shrinks a UISprite's width with the current level's remaining time and steps a color tween
 * through three colors as time runs down. Three flags record which stage has started, so each
 * tween plays once per load. OnLoaded clears the flags and redraws, and OnChanged redraws when a
 * timed level becomes current.
 */
using UnityEngine;

public class UIBarLevelTimeLimit : MonoBehaviour {

    float defaultWidth;
    UISprite sprite;

    private bool tween1;
    private bool tween2;
    private bool tween3;


    public Color color1, color2, color3;

    public TweenColor tweenColor;

	void Start () {

	}
	
	void OnEnable()
	{
        OnLoaded(Level.current);

		Level.onLoaded += OnLoaded;
        Level.onChanged += OnChanged;
        Level.onTimeUpdated += OnTimeUpdated;
	}

    void OnDisable()
    {
		Level.onLoaded -= OnLoaded;
        Level.onChanged -= OnChanged;
        Level.onTimeUpdated -= OnTimeUpdated;
    }

	void OnLoaded(Level level)
	{
        tween1 = false;
        tween2 = false;
        tween3 = false;

		OnTimeUpdated(Level.current);
	}

	void OnTimeUpdated(Level level)
	{
        // The sprite and its width are read on first use, and that width counts as 100 percent.
        if (sprite == null)
        {
            sprite = GetComponent<UISprite>();
            defaultWidth = sprite.width;
        }

        // The else-if chain starts at most one stage per call: the first call sets color1, later
        // calls move to color2 below 70 percent and to color3 below 30.
        if (level.timeRemainingPercent <= 100f && tween1 == false)
        {
            tween1 = true;
            tweenColor.ResetToBeginning();
            tweenColor.from = color1;
            tweenColor.to = color1;
            tweenColor.PlayForward();
        }
        else if (level.timeRemainingPercent < 70f && tween1 == true && tween2 == false)
        {
            tween2 = true;
            tweenColor.ResetToBeginning();
            tweenColor.from = color1;
            tweenColor.to = color2;
            tweenColor.PlayForward();
        }
        else if (level.timeRemainingPercent < 30f && tween1 == true && tween2 == true && tween3 == false)
        {
            tween3 = true;
            tweenColor.ResetToBeginning();
            tweenColor.from = color2;
            tweenColor.to = color3;
            tweenColor.PlayForward();
        }

        // A default width of 200 with 75 percent remaining gives a width of 150.
        sprite.width = (int)(defaultWidth * (level.timeRemainingPercent / 100f));
		
	}
	
	void OnChanged(Level level)
	{
		if (level.timeLimit > 0)
		{
			OnTimeUpdated(level);
		}
	}
}

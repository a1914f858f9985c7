/*
 * Shows the current level's remaining time as a whole percentage, updating on every clock tick and
 * when a timed level becomes current.
 */
using UnityEngine;

public class UILabelLevelTimeLimit : MonoBehaviour {
	
	public UILabel label;
	
	void Start () {
		
	}
	
	void OnEnable()
	{
        OnChanged(Level.current);
        Level.onChanged += OnChanged;
		Level.onTimeUpdated += OnTimeUpdated;

	}
	
	void OnDisable()
	{
        Level.onChanged -= OnChanged;
		Level.onTimeUpdated -= OnTimeUpdated;
	}
	
	void OnTimeUpdated(Level level)
	{
		if (label == null)
		{
			label = GetComponent<UILabel>();
		}
		
		// The cast truncates, so 45.9 percent shows as 45.
		label.text = ((int)level.timeRemainingPercent).ToString();
	}
	
	void OnChanged(Level level)
	{
		if (level.timeLimit > 0)
		{
			OnTimeUpdated(level);
		}
	}
}

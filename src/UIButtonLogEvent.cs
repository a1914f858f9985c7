/*
 * On click, logs an analytics event with the inspector-set fields if category and action are not
 * null.
 */
using UnityEngine;

public class UIButtonLogEvent : MonoBehaviour 
{
	public string category;
	public string action;
	public string label;
	public int value;
	
	void OnClick()
	{
		if(category != null && action != null)
		{
			GoogleAnalytics.instance.LogEvent(category, action, label, value);
		}
	}
}

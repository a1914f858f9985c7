using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Switches the game's windows. A shown window joins the list, and by default every other listed
/// window hides. A window with a UIWindowTweener tweens in and out; others switch at once.
/// </summary>
public static class UIWindow
{
	public enum Action
	{
		Show,
		Hide
	}

	static List<GameObject> windows = new List<GameObject>();

	public static void AddWindow(GameObject window)
	{
		// Windows of an unloaded scene are gone, so they leave the list.
		windows.RemoveAll(w => w == null);

		if (window != null && !windows.Contains(window))
		{
			windows.Add(window);
		}
	}

	public static void Show(GameObject window)
	{
		Show(window, true);
	}

	public static void Show(GameObject window, bool hideOthers)
	{
		Show(new List<GameObject>() { window }, hideOthers);
	}

	public static void Show(List<GameObject> shown)
	{
		Show(shown, true);
	}

	static void Show(List<GameObject> shown, bool hideOthers)
	{
		foreach (GameObject window in shown)
		{
			AddWindow(window);
		}

		if (hideOthers)
		{
			foreach (GameObject window in windows.ToArray())
			{
				UIWindowTweener tweener = window.GetComponent<UIWindowTweener>();

				if (!shown.Contains(window) && window.activeSelf && (tweener == null || !tweener.isClosing))
				{
					Hide(window, false);
				}
			}
		}

		foreach (GameObject window in shown)
		{
			UIWindowTweener tweener = window.GetComponent<UIWindowTweener>();

			// A window that is tweening out turns back.
			if (!window.activeSelf || (tweener != null && tweener.isClosing))
			{
				window.SetActive(true);

				if (tweener != null)
				{
					tweener.TweenIn();
				}
			}
		}
	}

	/// <summary>
	/// With immediate false a window with a tweener tweens out before it deactivates.
	/// </summary>
	public static void Hide(GameObject window, bool immediate)
	{
		UIWindowTweener tweener = window.GetComponent<UIWindowTweener>();

		if (!immediate && tweener != null && window.activeInHierarchy)
		{
			tweener.TweenOut();
		}
		else
		{
			window.SetActive(false);
		}
	}
}

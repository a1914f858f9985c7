using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Scales its window in from zero and out to zero over duration seconds of real time, so it also
/// tweens while the game is paused. isTweening is true while any active window tweens.
/// </summary>
public class UIWindowTweener : MonoBehaviour
{
	public float duration = 0.2f;

	private bool busy;
	private bool closing;
	private int version;

	public static bool isTweening
	{
		get
		{
			foreach (UIWindowTweener tweener in FindObjectsOfType(typeof(UIWindowTweener)) as UIWindowTweener[])
			{
				if (tweener.busy)
				{
					return true;
				}
			}
			return false;
		}
	}

	public bool isClosing
	{
		get
		{
			return closing;
		}
	}

	void OnDisable()
	{
		// A deactivated window's coroutine stops, so its tween is over.
		busy = false;
		closing = false;
	}

	public void TweenIn()
	{
		StartCoroutine(Tween(0f, 1f, false));
	}

	public void TweenOut()
	{
		StartCoroutine(Tween(1f, 0f, true));
	}

	/// <summary>
	/// A newer tween on the same window ends this one.
	/// </summary>
	IEnumerator Tween(float from, float to, bool close)
	{
		int id = ++version;
		busy = true;
		closing = close;

		float start = Time.realtimeSinceStartup;
		float t = 0f;

		while (t < 1f)
		{
			t = duration > 0f ? Math.Min(1f, (Time.realtimeSinceStartup - start) / duration) : 1f;
			float s = from + (to - from) * t;
			transform.localScale = new Vector3(s, s, 1f);

			if (t < 1f)
			{
				yield return null;

				if (id != version)
				{
					yield break;
				}
			}
		}

		busy = false;
		closing = false;
		transform.localScale = Vector3.one;

		if (close)
		{
			gameObject.SetActive(false);
		}
	}
}

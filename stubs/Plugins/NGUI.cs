// Replacement for the NGUI UI toolkit: widgets that hold their size, colour and text, the UI root and
// camera statics, a popup list with change callbacks, event delegates, localization's language choice
// and colour/alpha tweens that run in real time.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	public Color color = Color.white;
}

public class UISprite : UIWidget
{
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UIRoot : MonoBehaviour
{
	public int activeHeight = 720;
}

// The host sets both statics when it delivers a touch to a UI object.
public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;
	public static Vector2 lastTouchPosition;
}

public class UIPopupList : MonoBehaviour
{
	// The list whose change callbacks are running.
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue;

	public string value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			UIPopupList previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}
}

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback callback)
	{
		mCallback = callback;
	}

	// Adds the callback once; a callback already in the list is not added again.
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate d in list)
			if (d.mCallback == callback) return d;
		EventDelegate added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
			if (d.mCallback != null) d.mCallback();
	}
}

// The chosen language is kept in PlayerPrefs under "Language".
public static class Localization
{
	public static string[] knownLanguages;
	static string mLanguage;

	public static string language
	{
		get
		{
			if (mLanguage == null)
			{
				if (PlayerPrefs.HasKey("Language")) mLanguage = PlayerPrefs.GetString("Language");
				else mLanguage = knownLanguages != null && knownLanguages.Length > 0 ? knownLanguages[0] : "English";
			}
			return mLanguage;
		}
		set
		{
			mLanguage = value;
			PlayerPrefs.SetString("Language", value);
			Debug.Log("[Localization] language: " + value);
		}
	}

	internal static void Reset()
	{
		knownLanguages = null;
		mLanguage = null;
	}
}

// Common part of the tweens: PlayForward runs the factor from 0 to 1 over duration seconds of real
// (unscaled) time, one step per Update, and then disables the tween.
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	float mFactor;
	bool mPlaying;
	float mLastTime;
	UIWidget mWidget;

	protected UIWidget widget
	{
		get
		{
			if (mWidget == null) mWidget = GetComponent<UIWidget>();
			return mWidget;
		}
	}

	protected void OnEnable()
	{
		mLastTime = Time.realtimeSinceStartup;
	}

	public void ResetToBeginning()
	{
		mFactor = 0f;
		Sample(0f);
	}

	public void PlayForward()
	{
		mPlaying = true;
		mLastTime = Time.realtimeSinceStartup;
		enabled = true;
	}

	protected void Update()
	{
		if (!mPlaying) return;
		float now = Time.realtimeSinceStartup;
		float delta = now - mLastTime;
		mLastTime = now;
		mFactor = duration > 0f ? System.Math.Min(1f, mFactor + delta / duration) : 1f;
		Sample(mFactor);
		if (mFactor >= 1f)
		{
			mPlaying = false;
			enabled = false;
		}
	}

	protected abstract void Sample(float factor);

	protected static float Lerp(float a, float b, float t)
	{
		return a + (b - a) * t;
	}
}

// Tweens the alpha of the widget's colour.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float factor)
	{
		if (widget == null) return;
		Color c = widget.color;
		widget.color = new Color(c.r, c.g, c.b, Lerp(from, to, factor));
	}
}

// Tweens the widget's whole colour.
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float factor)
	{
		if (widget == null) return;
		widget.color = new Color(Lerp(from.r, to.r, factor), Lerp(from.g, to.g, factor),
			Lerp(from.b, to.b, factor), Lerp(from.a, to.a, factor));
	}
}

// Stand-in for the Etcetera Android plug-in (native dialogs, toasts, store page, share sheet): each call
// prints one "[Etcetera]" line of what the device would show; the host presses an alert's buttons.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	// Host surface: the buttons of the alert on screen, null when none is shown.
	public static string[] alertButtons { get; private set; }

	static void Log(string line)
	{
		Debug.Log("[Etcetera] " + line);
	}

	static void ShowAlert(string title, string message, params string[] buttons)
	{
		alertButtons = buttons;
		Log("alert \"" + title + "\": " + message + " [" + string.Join("] [", buttons) + "]");
	}

	public static void showAlert(string title, string message, string positiveButton)
	{
		ShowAlert(title, message, positiveButton);
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		ShowAlert(title, message, positiveButton, negativeButton);
	}

	// Host surface: presses button number (1-based) of the shown alert, which closes it. False when
	// there is no such button.
	public static bool PressAlertButton(int number)
	{
		if (alertButtons == null || number < 1 || number > alertButtons.Length) return false;
		string text = alertButtons[number - 1];
		alertButtons = null;
		EtceteraAndroidManager.OnAlertButtonClicked(text);
		return true;
	}

	public static void showToast(string text, bool useShortDuration)
	{
		Log("toast: " + text);
	}

	public static void openReviewPageInPlayStore(bool openInBrowser)
	{
		Log("Play Store review page opened");
	}

	public static void shareWithNativeShareIntent(string text, string subject, string chooserText, string imagePath)
	{
		Log("share sheet \"" + chooserText + "\": " + subject + ": " + text + (string.IsNullOrEmpty(imagePath) ? string.Empty : " + image " + imagePath));
	}

	internal static void Reset()
	{
		alertButtons = null;
	}
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;
	public static event Action askForReviewDontAskAgainEvent;

	internal static void OnAlertButtonClicked(string text)
	{
		if (alertButtonClickedEvent != null) alertButtonClickedEvent(text);
	}

	// Host surface: the player chooses "don't ask again".
	public static void PressDontAskAgain()
	{
		if (askForReviewDontAskAgainEvent != null) askForReviewDontAskAgainEvent();
	}
}

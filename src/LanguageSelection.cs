using UnityEngine;

/// <summary>
/// Class used to switch the active language in Localization at start and with a UI popup list, if present.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;
	
	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		// Without known languages the popup keeps its own items.
		if (Localization.knownLanguages != null)
		{
			mList.items.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; i++)
			{
				mList.items.Add(Localization.knownLanguages[i]);
			}

			// Set after filling so the current language is selected before the change handler is
			// attached.
			mList.value = Localization.language;
		}

		EventDelegate.Add(mList.onChange, OnChange);
	}

	/// <summary>
	/// Reads the popup that raised the event, not mList.
	/// </summary>
	void OnChange () { Localization.language = UIPopupList.current.value; }
}

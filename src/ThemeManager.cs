using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the themes and applies the current one: every widget whose object carries a
/// UIThemeGameObject takes the theme's colour. The chosen theme is kept under "ThemeManager.Theme".
/// </summary>
public class ThemeManager : Manager<ThemeManager>
{
	public List<Theme> themes = new List<Theme>();

	const string Key = "ThemeManager.Theme";

	void Start()
	{
		Theme saved = themes.Count > 0 ? themes[0] : null;
		int index = ObscuredPlayerPrefs.GetInt(Key, 0);

		if (index >= 0 && index < themes.Count)
		{
			saved = themes[index];
		}

		if (saved != null)
		{
			SetTheme(saved);
		}
	}

	/// <summary>
	/// A loaded scene brings new themed widgets, so the current theme is applied again.
	/// </summary>
	void OnLevelWasLoaded()
	{
		if (Theme.current != null)
		{
			Apply(Theme.current);
		}
	}

	public static void SetTheme(Theme theme)
	{
		Theme.current = theme;
		ObscuredPlayerPrefs.SetInt(Key, instance.themes.IndexOf(theme));
		ObscuredPlayerPrefs.Save();
		Apply(theme);
	}

	/// <summary>
	/// Moves to the theme after the current one, back to the first after the last.
	/// </summary>
	public static void Toggle()
	{
		List<Theme> themes = instance.themes;

		if (themes.Count == 0)
		{
			return;
		}

		int next = (themes.IndexOf(Theme.current) + 1) % themes.Count;
		SetTheme(themes[next]);
	}

	static void Apply(Theme theme)
	{
		UIThemeGameObject[] marked = FindObjectsOfType(typeof(UIThemeGameObject)) as UIThemeGameObject[];

		foreach (UIThemeGameObject m in marked)
		{
			UIWidget widget = m.GetComponent<UIWidget>();

			if (widget != null)
			{
				widget.color = theme.color;
			}
		}
	}
}

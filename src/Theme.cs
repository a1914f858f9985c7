using UnityEngine;

/// <summary>
/// One colour scheme. Its name is its GameObject's name; ThemeManager lists the themes.
/// </summary>
public class Theme : MonoBehaviour {
	public static Theme current;

	public Color color = Color.white;
}

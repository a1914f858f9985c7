/*
 * Cycles the global theme on press-down only; the release is ignored.
 */
using UnityEngine;

public class UIButtonTheme : MonoBehaviour {
	void OnPress(bool isDown) {
		if (isDown)
			ThemeManager.Toggle();
	}
}

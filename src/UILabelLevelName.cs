/*
 * Shows the current level's name on a sibling UILabel, refreshing on enable and on each Level
 * change event.
 */
using UnityEngine;

public class UILabelLevelName : MonoBehaviour {

	void OnEnable() {
		OnChanged();
		Level.onChanged += OnChanged;
	}

	void OnDisable() {
		Level.onChanged -= OnChanged;
	}

	void OnChanged() {
		OnChanged(Level.current);
	}

	void OnChanged(Level level) {
		UILabel label = GetComponent<UILabel>();
		label.text = level.name;
	}
}

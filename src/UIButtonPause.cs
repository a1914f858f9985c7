using UnityEngine;

public class UIButtonPause : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnPress(bool isDown) {
		// Only press-down pauses; release is ignored, and resuming relies on another control.
		if (isDown) Time.timeScale = 0f;
	}
}

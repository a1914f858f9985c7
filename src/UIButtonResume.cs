using UnityEngine;

public class UIButtonResume : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
		// Resets to 1 regardless of any earlier timeScale value.
		Time.timeScale = 1f;
	}
}

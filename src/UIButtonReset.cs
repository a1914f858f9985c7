using UnityEngine;

public class UIButtonReset : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Clicking currently does nothing.
	/// </summary>
	void OnClick () {
	}
}

/*
 * When enabled, activates target if showOnAndroid is true and deactivates it otherwise.
 */
using UnityEngine;

public class OnOSActive : MonoBehaviour {
	public GameObject target;
	public bool showOnIOS = true;
	public bool showOnAndroid = true;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
		if (showOnAndroid)
			target.SetActive (true);
		else
			target.SetActive (false);
	}
}

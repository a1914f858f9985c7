using UnityEngine;

public class UIButtonShare : MonoBehaviour {		
	// Use this for initialization
	void Start () {	
	}
	
	void OnClick() {
		// Creates the social manager on first click if none is in the scene.
		Manager<SocialManager>.instance.ShareDialog();
	}
}

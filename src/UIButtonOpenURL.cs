using UnityEngine;

public class UIButtonOpenURL : MonoBehaviour {
	public string iosURL = "http://unity3d.com/";
	public string androidURL = "http://unity3d.com/";

	// Use this for initialization
	void Start () {		
	}
	
	void OnClick() {
		if (this.enabled) {
#if UNITY_ANDROID
			Application.OpenURL(androidURL);
#elif UNITY_IPHONE			
			Application.OpenURL(iosURL);
#endif
		}
	}
}

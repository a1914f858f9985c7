/*
 * Quits on a double press of Escape. The first press arms quitting for three seconds and shows an
 * Android toast; a second press inside that window calls Application.Quit.
 */
using UnityEngine;

public class QuitOnEscape : MonoBehaviour {
	private bool isQuitButtonEnabled = false;

	void DisableQuitButton(){
		isQuitButtonEnabled = false;
	}

	void EnableQuitButton(){
		CancelInvoke ("DisableQuitButton");
		Invoke ("DisableQuitButton", 3f);
		isQuitButtonEnabled = true;

		//Try to create a toast!
		EtceteraAndroid.showToast ("Press again to quit", true);
	}

	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (isQuitButtonEnabled)
				Application.Quit ();
			else
				EnableQuitButton();
		}
	}
}

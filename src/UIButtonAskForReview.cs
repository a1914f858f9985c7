/*
 * On each click, passes the inspector-set title, message and two button labels to the shared
 * ReviewManager instance's AskForReviewNow.
 */
using UnityEngine;

public class UIButtonAskForReview : MonoBehaviour {	
	public string title = "Unlock all modes!";
	public string message = "Please rate this game on the STORE_NAME to unlock all modes and themes. Thank you for your support.";
	public string button1 = "Yes, rate it!";
	public string button2 = "Maybe later";
	
	void OnClick() {
		Manager<ReviewManager>.instance.AskForReviewNow(title, message, button1, button2);
	}
}

/*
 * On enable, with a one-in-ten chance from Random.Range(0, 10), blinks target by toggling it every
 * repeatRate seconds until Stop runs after duration and leaves it enabled.
 */
using UnityEngine;

public class UIWidgetPulse : MonoBehaviour {
	public UIWidget target;
	public float duration = 0f;
	public float repeatRate = 0f;

	void OnEnable () {
		if (target == null) {
			target = GetComponent<UIWidget>();
		}

		if (Random.Range(0, 10) == 1) {
			Invoke ("Stop", duration);
			InvokeRepeating ("Pulse", 0f, repeatRate);
		}
	}

	void Stop(){
		CancelInvoke ("Pulse");
		target.enabled = true;
	}

	void Pulse(){
		if (target.enabled) {
			target.enabled  = false;
		} else {
			target.enabled  = true;
		}
	}
}

/*
 * Runs callbacks after a wait measured in unscaled real time, so they still fire while
 * Time.timeScale is zero. Each public method starts a coroutine on this component that checks
 * realtimeSinceStartup every frame. Pause also sets the time scale to zero for the wait and to one
 * afterwards.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Base MonoBehaviour class all other must inherit.
/// </summary>
public class MonoBehaviourBase : MonoBehaviour {
	/// <summary>
    /// Timescale safe pausing.
    /// </summary>
    public void Pause(float wait, Action onComplete) {
		StartCoroutine(_Pause(wait, onComplete));
	}
	
	public void RealInvoke(float wait, Action method) {
		StartCoroutine(_RealInvoke(wait, method));
	}
	
	public void RealInvokeRepeating(float wait, Action method) {
		StartCoroutine(_RealInvokeRepeating(wait, method));
	}
	
	IEnumerator _RealInvoke(float wait, Action method) {
 		float pauseEndTime = Time.realtimeSinceStartup + wait;
        while (Time.realtimeSinceStartup < pauseEndTime) {
			yield return 0;
        }
        method();
    }
    
	IEnumerator _RealInvokeRepeating(float wait, Action method) {
 		float pauseEndTime = Time.realtimeSinceStartup + wait;
        while (Time.realtimeSinceStartup < pauseEndTime) {
			yield return 0;
        }
        method();
        // Restarting measures each new interval from after method returns.
        StartCoroutine(_RealInvokeRepeating(wait, method));
    }
	
	IEnumerator _Pause(float wait, Action onComplete) {
        Time.timeScale = 0;
        float pauseEndTime = Time.realtimeSinceStartup + wait;
        while (Time.realtimeSinceStartup < pauseEndTime) {
			yield return 0;
        }
        Time.timeScale = 1;
        onComplete();
    }    
}

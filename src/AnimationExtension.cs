/*
 * Coroutine helpers start an Animation, wait frame by frame until it stops playing, then call
 * onComplete; nothing happens until the enumerator is iterated.
 */
using System;
using System.Collections;
using UnityEngine;

public static class AnimationExtension {
	public static IEnumerator Play(this Animation animation, Action onComplete) {
		animation.Play();
		while (animation.isPlaying) {
			yield return null;
		}
		
		onComplete();
	}
	
	public static IEnumerator Play(this Animation animation, string name, Action onComplete) {
		animation.Play(name);
		while (animation.isPlaying) {
			yield return null;
		}
		
		onComplete();
	}
}

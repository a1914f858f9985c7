/*
 * Plays clips on an AudioSource; the IEnumerator variants must be run as coroutines and poll each
 * frame before calling back.
 */
using System;
using System.Collections;
using UnityEngine;

public static class AudioSourceExtension {
	public static void PlayClip(this AudioSource audioSource, AudioClip audioClip) {
		audioSource.clip = audioClip;
		if (audioSource.enabled) {
			audioSource.Play();
		}
	}
	
	public static IEnumerator PlayClip(this AudioSource audioSource, AudioClip audioClip, Action onComplete) {
		PlayClip(audioSource, audioClip);
		while (audioSource.isPlaying) {
			yield return null;
		}
		
		onComplete();		
	}	
	
	public static void PlayRandomClip(this AudioSource audioSource, AudioClip[] audioClips) {
		// Integer Range excludes the upper bound, so three clips give index 0, 1 or 2.
		int randIndex = UnityEngine.Random.Range(0, audioClips.Length);
		PlayClip(audioSource, audioClips[randIndex]);
	}
		
	public static IEnumerator FadeOut(this AudioSource audioSource, AudioClip audioClip, float duration, Action onComplete) {
		PlayClip(audioSource, audioClip);
		float startingVolume = audioSource.volume;
		while (audioSource.volume > 0) {
			// Volume falls linearly: starting at 0.8 with duration 2, it drops 0.4 per second and
			// reaches zero after about two seconds.
			audioSource.volume -= Time.deltaTime * startingVolume / duration;
			yield return null;
		}
		
		if (onComplete != null) {
			onComplete();
		}
	}
}

/*
 * Plays this component's audio on each Player.onDie while enabled.
 */
using UnityEngine;

public class PlayAudioOnDie : PlayAudioClip {
	void OnEnable() {		
		Player.onDie += OnDie;
	}
	
	void OnDisable() {
		Player.onDie -= OnDie;
	}
	
	void OnDie() {
		PlayAudio();
	}
}

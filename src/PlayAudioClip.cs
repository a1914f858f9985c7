using UnityEngine;

public class PlayAudioClip : MonoBehaviour {
	public AudioClip audioClip;
	public AudioSource audioSource;

	public void PlayAudio(){
		if (IsSoundEnabled ()) {
			//Loads the audio source if one isn't assigned
			if (audioSource == null) {
				// The looked-up source is kept, so later calls skip the search.
				audioSource = GetComponent<AudioSource> ();
			}
		
			//Plays the audio clip if an audio source and audio clip is assigned
			if (audioSource != null & audioClip != null) {
				// Stopping first restarts the clip instead of layering plays.
				audioSource.Stop ();
				audioSource.PlayClip (audioClip);
			}
		}
	}

	public bool IsSoundEnabled(){
		// Read on every call, so toggling SFX takes effect on the next play.
		return Options.Get (Options.Option.SFX);
	}
}

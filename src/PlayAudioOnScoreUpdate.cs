/// <summary>
/// While enabled, plays the inherited clip on every score change that leaves a nonzero score.
/// </summary>
public class PlayAudioOnScoreUpdate : PlayAudioClip {
	void OnEnable(){
		Level.onScoreChanged += OnScoreChanged;
	}

	void OnDisable(){
		Level.onScoreChanged -= OnScoreChanged;
	}

	void OnScoreChanged(Level level){
		if(level.Score() != 0){
			PlayAudio();
		}
	}
}

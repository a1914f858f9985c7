/// <summary>
/// While enabled, plays the inherited clip whenever a score change leaves a positive score equal to
/// the level's best, last or truncated average score.
/// </summary>
public class PlayAudioOnMilestone : PlayAudioClip {

	void OnEnable(){
		Level.onScoreChanged += OnScoreChanged;

	}

	void OnDisable(){
		Level.onScoreChanged -= OnScoreChanged;
	}

	void OnScoreChanged(Level level){
		if(level.Score() > 0){

			if(level.BestScore() == level.Score()){
				PlayAudio();
			}else if(level.LastScore() == level.Score()){
				PlayAudio();
			}else if((int)level.AverageScore() == level.Score()){
				PlayAudio();
			}
		}
	}
}

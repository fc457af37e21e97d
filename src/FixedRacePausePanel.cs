/*
 * The pause panel for timed races: resume goes through the timed running panel, and retry resumes
 * first and then restarts the track.
 */
using UnityEngine;

public class FixedRacePausePanel : PausePanel {

	protected override void Resume(){
		FixedRaceRunningPanel.self.OnPause();
		RaceUIManager.self.Resume();
	}
	
	private void RunAgain(){
		// Resume restores the time scale and starts the countdown before the track is reset.
		Resume();
		FixedRaceSceneManager.self.RunAgain();
	}
	
}

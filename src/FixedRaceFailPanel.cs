/*
 * The fail panel for timed races: retry restarts the track behind a countdown, and going back
 * loads scene 0 without saving records.
 */
using UnityEngine;

public class FixedRaceFailPanel  : FailPanel {
	
	void RunAgain(){
		FixedRaceSceneManager.self.RunAgain();
		RaceUIManager.self.Resurrect();
	}
	
	protected override void BackToMainScene(){
		Application.LoadLevel(0);
	}
	
	
}

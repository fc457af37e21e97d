/*
 * A challenge entry used inside a race: playing an unlocked level stores it, restarts the track
 * and runs the countdown in place instead of going to character selection.
 */
using UnityEngine;

public class FixedRaceMissionItem : MissionItem {

	protected override void OnPlay(){
		if(Data.self.GetLevelUnlocked(levelIndex)){
			Data.self.CurrentChallenageLevel=levelIndex;
			FixedRaceSceneManager.self.RunAgain();
			RaceUIManager.self.challengePanel.SetActive(false);
			RaceUIManager.self.RunAgain();
			// RaceEnd.self is set only when a race-end object is enabled, so it can still be null
			// here.
			if(RaceEnd.self!=null){
				RaceEnd.self.Restart();
			}
			
		}
	}
	
}

/*
 * Ends a race: it sets the race-end state, shows the mission complete panel and the end camera,
 * and calls the track award; Restart hides the camera again.
 */
using UnityEngine;

public class RaceEnd : MonoBehaviour {
	public static RaceEnd self;
	
	public GameObject endCamera;
	
	public void OnRaceEnd(){
		MotorbikeSimu.self.m_GameState=GameState.raceEnd;
		RaceUIManager.self.MissionComplete();
		endCamera.SetActive(true);
		TrackController.self.Award();
	}

	public void Restart(){
		endCamera.SetActive(false);
	}
	
	void OnEnable () {
		// Set on enable, so it stays null until this object has been enabled once.
		self=this;
	}
	
}

/*
 * The pause screen for endless runs: it shows the rounded score every frame, resume unpauses
 * through the running panel and the race countdown, and back loads scene 0.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour {

	public UILabel scoreLabel;

	void Update () {
		scoreLabel.text="SCORE   "+Mathf.RoundToInt(MotorbikeSimu.self.m_Attribute.score);
	}

	void BackToMainScene(){
		Application.LoadLevel(0);
	}
	
	protected virtual void Resume(){
		// Restores the time scale before the countdown, since the countdown waits in scaled time.
		RunningPanel.self.OnPause();
		RaceUIManager.self.Resume();
	}

}

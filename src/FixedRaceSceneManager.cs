using UnityEngine;

/// <summary>
/// Holds the timed race's tracks, one per level, and puts the chosen one in play.
/// </summary>
public class FixedRaceSceneManager : MonoBehaviour {

	static public FixedRaceSceneManager self;
	public TrackController[] tracks;

	void Awake(){
		self=this;
		RunAgain();
	}

	/// <summary>
	/// The current level's track in play with its timer at 0, and the bike restored.
	/// </summary>
	public void RunAgain(){
		for(int i=0;i<tracks.Length;i++){
			tracks[i].gameObject.SetActive(i==Data.self.CurrentChallenageLevel);
		}
		TrackController.self=tracks[Data.self.CurrentChallenageLevel];
		TrackController.self.timeElapse=0;
		MotorbikeSimu.self.Resurrect();
	}
	
}

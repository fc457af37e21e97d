/*
 * The result screen of a timed race. It compares the elapsed time with the track's gold, silver
 * and bronze limits and shows either a win with one medal or a loss, plus the coin award. Retry
 * hides the panel, restarts the track and countdown, and hides the end camera; back loads scene 0.
 */
using UnityEngine;

public class MissionCompletePanel : MonoBehaviour {
	
	public GameObject winObj;
	public GameObject loseObj;
	public GameObject goldObj;
	public GameObject silverObj;
	public GameObject bronzeObj;
	
	public UILabel awardCoinLabel;
	public UILabel winTimeLabel;
	public UILabel loseTimeLabel;
	
	void Start () {
	
	}
	
	void OnEnable () {
		// Both labels get the same time, since only one of the win or lose views is shown.
		loseTimeLabel.text=TimeToString(TrackController.self.timeElapse);
		winTimeLabel.text=TimeToString(TrackController.self.timeElapse);
		awardCoinLabel.text=""+TrackController.self.WinCoin();
		// Limits are checked best first, so the first one met decides; for example, limits
		// 60/90/120 and 75 s show silver, and over 120 s shows the loss view and leaves the medal
		// objects untouched.
		if(TrackController.self.timeElapse<=TrackController.self.timeLimitGold){
			winObj.SetActive(true);
			loseObj.SetActive(false);
			goldObj.SetActive(true);
			silverObj.SetActive(false);
			bronzeObj.SetActive(false);
		}else if(TrackController.self.timeElapse<=TrackController.self.timeLimitSilver){
			winObj.SetActive(true);
			loseObj.SetActive(false);
			goldObj.SetActive(false);
			silverObj.SetActive(true);
			bronzeObj.SetActive(false);
		}else if(TrackController.self.timeElapse<=TrackController.self.timeLimitBronze){
			winObj.SetActive(true);
			loseObj.SetActive(false);
			goldObj.SetActive(false);
			silverObj.SetActive(false);
			bronzeObj.SetActive(true);
		}else{
			winObj.SetActive(false);
			loseObj.SetActive(true);
		}
	}
	
	void RunAgain(){
		FixedRaceSceneManager.self.RunAgain();
		// The panel is hidden before RaceUIManager starts the countdown and shows the running
		// panel.
		gameObject.SetActive(false);
		RaceUIManager.self.RunAgain();
		RaceEnd.self.Restart();
	}
	
	void BackToMainScene(){
		Application.LoadLevel(0);
	}
	
	private string TimeToString(float seconds){
		// A zero time shows as dashes instead of "00:00:00".
		if(seconds==0){
			return "--:--:--";
		}
		return string.Format("{0:D2}:{1:D2}:{2:D2}",
			(int)seconds/3600,(int)seconds%3600/60,(int)seconds%60);
	}
	
}

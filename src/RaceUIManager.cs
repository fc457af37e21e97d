/*
 * Drives the in-race panels. It shows the tutorial on first play or the intro camera otherwise,
 * and puts a three-second countdown before every start, resume, revive and retry. It fades panels
 * in when switching among running, pause, fail, challenge and complete. The countdown sets the
 * game state to countdown and then to running, and callers wait for it before showing the running
 * panel. Challenge navigation rewrites the back button's message so it returns to whichever panel
 * opened it.
 */
using UnityEngine;
using System.Collections;

public class RaceUIManager : MonoBehaviour {
	static public RaceUIManager self;
	
	
	public GameObject m_RunningPanel;
	public GameObject m_FailPanel;
	public GameObject m_PausePanel;
	public GameObject challengePanel;
	public GameObject teachPanel;
	public UIButtonMessage challengeBackMessage;
	
	public GameObject missionCompletePanel;
	
	public GameObject m_CountdownPanel;
	public UISprite m_CountdownSprite;
	
	void Awake(){
		self=this;
	}

	void Start () {
		AudioListener.volume=Data.self.Volumn;
		
		// The flag is cleared at once, so the tutorial shows only on the first run; its OK button
		// calls StartRun.
		if(Data.self.IsFirstPlay){
			Data.self.IsFirstPlay=false;
			teachPanel.SetActive(true);
		}else{
			StartRun();
		}
		
		// Ads are skipped only when the stored remove-ad day equals today's day of the year.
		if(Data.self.RemoveAdDay==System.DateTime.Now.DayOfYear){
			return;
		}
		AdMobController.self.CreateAd();
	}
	 
	
	void CompleteToChallenge(){
		// Makes the challenge panel's back button return to the complete panel.
		challengeBackMessage.functionName="ChallengeToComplete";
		missionCompletePanel.SetActive(false);
		challengePanel.SetActive(true);
		FadeInPanel(challengePanel,0);
	}
	
	void ChallengeToComplete(){
		missionCompletePanel.SetActive(true);
		challengePanel.SetActive(false);
		FadeInPanel(missionCompletePanel,0);
	}

	void FailToChallenge(){
		// Makes the back button return to the fail panel instead.
		challengeBackMessage.functionName="ChallengeToFail";
		m_FailPanel.SetActive(false);
		challengePanel.SetActive(true);
		FadeInPanel(challengePanel,0);
	}
	
	void ChallengeToFail(){
		m_FailPanel.SetActive(true);
		challengePanel.SetActive(false);
		FadeInPanel(m_FailPanel,0);
	}
	
	public void Pause(){
		m_RunningPanel.SetActive(false);
		m_PausePanel.SetActive(true);
	}
	
	public void Resume(){
		// Pause panels restore Time.timeScale before calling this; WaitForSeconds counts scaled
		// time, so the countdown would not advance at scale 0.
		StartCoroutine( ExecuteResume() );
	}
	
	IEnumerator ExecuteResume(){
		m_PausePanel.SetActive(false);
		// The running panel stays hidden until the whole countdown has finished.
		yield return StartCoroutine( ExecuteCountdown() );
		m_RunningPanel.SetActive(true);
	}
	
	public void StartRun(){
		Camera3.self.StartAnimation();
		StartCoroutine( ExecuteStartRun() );
	}
	
	IEnumerator ExecuteStartRun(){
		m_RunningPanel.SetActive(false);
		yield return StartCoroutine( ExecuteCountdown() );
		m_RunningPanel.SetActive(true);
	}
	
	public void RaceOver(){
		StartCoroutine( ExecuteRaceOver() );
	}
	
	IEnumerator ExecuteRaceOver(){
		// Yielding a value waits one frame before the panels switch.
		yield return 1;
		m_RunningPanel.SetActive(false);
		m_FailPanel.SetActive(true);
		// The fail panel waits one second before it fades in.
		FadeInPanel(m_FailPanel,1);
	}
	
	public void MissionComplete(){
		StartCoroutine( ExecuteMissionComplete() );
	}
	
	IEnumerator ExecuteMissionComplete(){
		yield return 1;
		m_RunningPanel.SetActive(false);
		missionCompletePanel.SetActive(true);
		FadeInPanel(missionCompletePanel,0);
	}
	
	public void Resurrect(){
		StartCoroutine( ExecuteResurrect() );
	}
	
	IEnumerator ExecuteResurrect(){
		m_FailPanel.SetActive(false);
		yield return StartCoroutine( ExecuteCountdown() );
		m_RunningPanel.SetActive(true);
		FadeInPanel(m_RunningPanel,0);
		// The countdown already set the state to running; it is set again after the panel appears.
		MotorbikeSimu.self.m_GameState=GameState.running;
	}
	
	public void RunAgain(){
		StartCoroutine( ExecuteRunAgain() );
	}
	
	IEnumerator ExecuteRunAgain(){
		yield return StartCoroutine( ExecuteCountdown() );
		m_RunningPanel.SetActive(true);
		FadeInPanel(m_RunningPanel,0);
		MotorbikeSimu.self.m_GameState=GameState.running;
	}
	
	IEnumerator ExecuteCountdown(){
		// The countdown state lasts until the end of the countdown.
		MotorbikeSimu.self.m_GameState=GameState.countdown;
		m_CountdownPanel.SetActive(true);
		// The sprite changes each second from UI_3 to UI_2 to UI_1, and the panel closes after
		// three seconds.
		m_CountdownSprite.spriteName="UI_3";
		yield return new WaitForSeconds(1);
		m_CountdownSprite.spriteName="UI_2";
		yield return new WaitForSeconds(1);
		m_CountdownSprite.spriteName="UI_1";
		yield return new WaitForSeconds(1);
		m_CountdownPanel.SetActive(false);
		MotorbikeSimu.self.m_GameState=GameState.running;
	}
	
	void FadeInPanel(GameObject panelObj,float waitTime){
		StartCoroutine( ExecuteFadeInPanel(panelObj,waitTime) );
	}
	
	IEnumerator ExecuteFadeInPanel(GameObject panelObj,float waitTime){
		UIPanel panel=panelObj.GetComponent<UIPanel>();
		// Alpha starts at 0 and rises by the frame time, so a fade lasts about one second after
		// the wait; for example, about 60 steps at 60 fps.
		panel.alpha=0;
		yield return new WaitForSeconds(waitTime);
		while(panel.alpha<1){
			panel.alpha+=Time.deltaTime;
			yield return 1;
		}
	}
	
}

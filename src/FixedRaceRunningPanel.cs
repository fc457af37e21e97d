/*
 * The HUD for timed races. It shows the vital and energy bars, an energy warning, the elapsed time
 * and the track's medal time limits. OnPause swaps Time.timeScale with a stored value, so calls
 * alternate between freezing and restoring the game. It then raises pauseEvent and shows the pause
 * panel.
 */
using UnityEngine;

public class FixedRaceRunningPanel : MonoBehaviour {
	static public FixedRaceRunningPanel self;
	public UISprite m_EnergySprite;
	public UISprite m_VitalSprite;
	
	public UILabel timeElapseLabel;
	public UILabel goldTimeLabel;
	public UILabel silverTimeLabel;
	public UILabel bronzeTimeLabel;
	public GameObject warnObject;
	
	public bool testFire;
	/// <summary>
	/// Starts at 0, so the first OnPause sets the time scale to 0 and stores the old scale for the
	/// next call.
	/// </summary>
	private float previousTimeScale;
	
	void Awake(){
		self=this;
	}
	
	void OnEnable(){
		// Medal times are read on enable, so they match the track that is active when the HUD
		// appears.
		goldTimeLabel.text=TimeToString(TrackController.self.timeLimitGold);
		silverTimeLabel.text=TimeToString(TrackController.self.timeLimitSilver);
		bronzeTimeLabel.text=TimeToString(TrackController.self.timeLimitBronze);
	}
	
	void Update () {
		// Each fill stays within 0..1 only while its value stays between 0 and its maximum.
		m_VitalSprite.fillAmount=MotorbikeSimu.self.m_Attribute.vital/MotorbikeSimu.self.m_Attribute.maxVital;
		m_EnergySprite.fillAmount=MotorbikeSimu.self.m_Attribute.energy/MotorbikeSimu.self.m_Attribute.maxEnergy;
		// The warning shows from 80% energy; for example, a max of 100 shows it at 80 or more, and
		// testFire forces it on.
		warnObject.SetActive(testFire || MotorbikeSimu.self.m_Attribute.energy
			>=MotorbikeSimu.self.m_Attribute.maxEnergy*0.8f);
		
		timeElapseLabel.text=TimeToString(TrackController.self.timeElapse);
	}
	
	public delegate void PauseDelegate();  
  	public static event PauseDelegate pauseEvent;  
	
	public void OnPause(){
		float temp=previousTimeScale;
		previousTimeScale=Time.timeScale;
		Time.timeScale=temp;
		if(pauseEvent!=null){
			pauseEvent();
		}
		
		RaceUIManager.self.Pause();
		
	}
	
	private string TimeToString(float seconds){
		// Truncates to whole seconds first; for example, 3725.9 s gives 3725 → "01:02:05".
		return string.Format("{0:D2}:{1:D2}:{2:D2}",(int)seconds/3600,(int)seconds%3600/60,(int)seconds%60);
	}
	
}

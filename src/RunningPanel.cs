/*
 * The HUD for endless runs. It shows score, distance, coins, the vital and energy bars, an energy
 * warning, a pulse on the coin icon and a marker placed at a screen edge. OnPause swaps
 * Time.timeScale with a stored value that starts at 0, so calls alternate between freezing and
 * restoring the game. It then raises pauseEvent and shows the pause panel.
 */
using UnityEngine;

public class RunningPanel : MonoBehaviour {
	static public RunningPanel self;
	public UISprite m_EnergySprite;
	public UISprite m_VitalSprite;
	
	public UILabel scoreLabel;
	public UILabel distanceLabel;
	public UILabel coinLabel;
	public GameObject warnObject;
	public GameObject carObj;
	public GameObject coinObject;
	private float coinScaleTime;
	public float coinScaleLength;
	public float coinScaleSize;
	
	public bool testFire;
	private float previousTimeScale;
	
	void Awake(){
		self=this;
	}
	
	void Start () {
		// Zero here makes the first OnPause freeze time.
		previousTimeScale=0;
	}
	
	void Update () {
		scoreLabel.text=""+(int)MotorbikeSimu.self.m_Attribute.score;
		distanceLabel.text=""+(int)MotorbikeSimu.self.m_Attribute.distance;
		// Shows the saved coin total, not the coins collected in this run.
		coinLabel.text=""+Data.self.CurrentCoin;
		
		m_VitalSprite.fillAmount=MotorbikeSimu.self.m_Attribute.vital/MotorbikeSimu.self.m_Attribute.maxVital;
		m_EnergySprite.fillAmount=MotorbikeSimu.self.m_Attribute.energy/MotorbikeSimu.self.m_Attribute.maxEnergy;
		// The warning shows from 80% of maximum energy, or always when testFire is set.
		warnObject.SetActive(testFire || MotorbikeSimu.self.m_Attribute.energy
			>=MotorbikeSimu.self.m_Attribute.maxEnergy*0.8f);
		
		coinScaleTime-=Time.deltaTime;
		// The pulse runs while time is left: PingPong bounces between 0 and coinScaleSize, so the
		// scale ranges from 1 to 1 + coinScaleSize. For example, length 0.5, size 0.3 and 0.35
		// left give PingPong(0.7, 0.3) = 0.1, so the scale is 1.1.
		if(coinScaleTime>0){
			coinObject.transform.localScale=Vector3.one*(Mathf.PingPong(coinScaleTime/coinScaleLength,coinScaleSize)+1);
		}

	}
	
	/// <summary>
	/// Puts the marker at x pixels from the left edge, or from the right edge when side is
	/// negative, clamped to the screen; visible shows or hides it.
	/// </summary>
	public void ShowCarObj(bool visible,float x,float side){
		// Keeps the marker's current screen y and depth; only x is replaced before converting
		// back.
		Vector3 pos=UICamera.currentCamera.WorldToScreenPoint(carObj.transform.position);
		if(side<0){
			// For example, width 800, x 50 and side -1 give 750.
			pos.x=Screen.width-x;
		}else{
			pos.x=x;
		}
		pos.x=Mathf.Clamp(pos.x,0,Screen.width);
		carObj.transform.position=UICamera.currentCamera.ScreenToWorldPoint(pos);
		carObj.SetActive(visible);
	}
	
	public delegate void PauseDelegate();  
  	public static event PauseDelegate pauseEvent;  
	
	public void OnPause(){
		float temp=previousTimeScale;
		previousTimeScale=Time.timeScale;
		// The stored scale and the current scale trade places, so the next call undoes this one.
		Time.timeScale=temp;
		if(pauseEvent!=null){
			pauseEvent();
		}
		
		RaceUIManager.self.Pause();
		
	}
	
	public void CoinAnimation(){
		// Each coin restarts the pulse from its full length.
		coinScaleTime=coinScaleLength;
	}
	
}

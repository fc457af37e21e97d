/*
 * The main menu controller. It switches panels with fades and matching camera moves, and sets the
 * game mode: 0 from the main menu, 1 from challenges. It loads the race scene asynchronously and
 * logs the chosen setup. It shows ads unless the stored remove-ad day is today. Escape toggles the
 * exit panel only while the main panel is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class UIManager : MonoBehaviour {

	static public UIManager self;
	public GameObject m_MainPanel;
	public GameObject m_CharacterPanel;
	public GameObject m_CarPanel;
	public GameObject m_OptionPanel;
	public GameObject m_ShopPanel;
	public GameObject m_ChanllengePanel;
	public GameObject m_statPanel;
	public GameObject exitPanel;
	public GameObject m_MaskPanel;
	public GameObject m_LoadingPanel;
	public GameObject carBox;
	public GameObject characterBox;

	void Awake(){
		self=this;
		
		// Pause panels load this scene without restoring Time.timeScale, so it is reset here.
		Time.timeScale=1;
		
	}

	void Start () {
		AudioListener.volume=Data.self.Volumn;
		if(Application.platform==RuntimePlatform.Android){
			// Keeps the screen awake on Android.
			Screen.sleepTimeout=SleepTimeout.NeverSleep;
		}
		QuestAds();
	}
	
	public void QuestAds(){
		// Only the day of the year is compared, so a stored day matches the same date in any year.
		if(Data.self.RemoveAdDay==System.DateTime.Now.DayOfYear){
			return;
		}
		// A Chinese system language with a pop ad ready comes first. Otherwise, while the
		// interstitial is not ready, it is set up and cached and the fallback ad shows. Once it is
		// ready, values 0–39 of 0–99 show it, about 40% of calls.
		if(Application.systemLanguage==SystemLanguage.Chinese && WapsController.self.HasPopAd()){
			WapsController.self.ShowPopAd();
		}else if(!ChartboostController.isReady()){
			ChartboostController.init();
			ChartboostController.cache();
		   	LeadboltAndroid.showAd();
		}else if(Random.Range(0,100)<40){
			ChartboostController.show();
			ChartboostController.cache();
		}else{
			LeadboltAndroid.showAd();
		}
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(m_MainPanel.activeSelf){
				ShowExit();
			}
		}
	}
	
	void ShowExit(){
		exitPanel.SetActive(!exitPanel.activeSelf);
	}
	
	void OnRaceStart(){
		m_CarPanel.SetActive(false);
		m_LoadingPanel.SetActive(true);
		// Mode 0 loads scene 1, and any other mode loads scene 2.
		if(Data.self.GameMode==0){
			Application.LoadLevelAsync(1);
		}else{
			Application.LoadLevelAsync(2);
		}
		
		// Logs the setup of the race being started as an analytics event.
		Dictionary<string,string> flurryParams=new Dictionary<string,string>();
		flurryParams.Add("current mode",""+Data.self.GameMode);
		flurryParams.Add("current car",""+Data.self.CurrentCar);
		flurryParams.Add("current character",""+Data.self.CurrentCharacter);
		flurryParams.Add("current challenge level",""+Data.self.CurrentChallenageLevel);
		flurryParams.Add("current coin",""+Data.self.CurrentCoin);
		FlurryUtil.LogEvent("play game state",flurryParams);
	}
	
	
	void MainToCharacter(){
		m_MainPanel.SetActive(false);
		m_CharacterPanel.SetActive(true);
		characterBox.SetActive(true);
		carBox.SetActive(false);
		// The character panel waits one second before it fades in.
		FadeInPanel(m_CharacterPanel,1);
		UICameraController.self.MainToCharacter();
		
		// Entering from the main menu selects mode 0, and ads may follow.
		Data.self.GameMode=0;
		if(Data.self.RemoveAdDay==System.DateTime.Now.DayOfYear){
			return;
		}
		AdMobController.self.CreateAd();
	}
	
	public void ChallengeToCharacter(){
		m_ChanllengePanel.SetActive(false);
		m_CharacterPanel.SetActive(true);
		characterBox.SetActive(true);
		carBox.SetActive(false);
		FadeInPanel(m_CharacterPanel,1);
		UICameraController.self.MainToCharacter();
		
		// Entering from a challenge selects mode 1 and shows no ad.
		Data.self.GameMode=1;
	}
	
	void CharacterToMain(){
		m_MainPanel.SetActive(true);
		m_CharacterPanel.SetActive(false);
		FadeInPanel(m_MainPanel,1);
		UICameraController.self.CharacterToMain();
	}
	
	void CharacterToCar(){
		m_CharacterPanel.SetActive(false);
		m_CarPanel.SetActive(true);
		characterBox.SetActive(false);
		carBox.SetActive(true);
		FadeInPanel(m_CarPanel,1);
		UICameraController.self.CharacterToCar();
	}
	
	void CarToCharacter(){
		m_CharacterPanel.SetActive(true);
		m_CarPanel.SetActive(false);
		carBox.SetActive(false);
		characterBox.SetActive(true);
		FadeInPanel(m_CharacterPanel,1);
		UICameraController.self.CarToCharacter();
	}
	
	void MainToChallenge(){
		m_MainPanel.SetActive(false);
		m_ChanllengePanel.SetActive(true);
		FadeInPanel(m_ChanllengePanel,0);
	}
	
	void ChallengeToMain(){
		m_MainPanel.SetActive(true);
		m_ChanllengePanel.SetActive(false);
		FadeInPanel(m_MainPanel,0);
		
		if(Data.self.RemoveAdDay==System.DateTime.Now.DayOfYear){
			return;
		}
		AdMobController.self.CreateAd();
	}
	
	void OpenHomePage(){
		Application.OpenURL("http://www.obvanex.example");
	}
	
	void RateUs(){
		Application.OpenURL("market://details?id=com.obvanex.motostriker");
	}
	
	void MainToOption(){
		m_MainPanel.SetActive(false);
		m_OptionPanel.SetActive(true);
		FadeInPanel(m_OptionPanel,0);
	}
	
	void OptionToMain(){
		m_MainPanel.SetActive(true);
		m_OptionPanel.SetActive(false);
		FadeInPanel(m_MainPanel,0);
	}
	
	void MainToShop(){
		m_MainPanel.SetActive(false);
		m_ShopPanel.SetActive(true);
		FadeInPanel(m_ShopPanel,0);
	}
	
	void ShopToMain(){
		m_ShopPanel.SetActive(false);
		m_MainPanel.SetActive(true);
		FadeInPanel(m_MainPanel,0);
	}
	
	void MainToStat(){
		m_MainPanel.SetActive(false);
		m_statPanel.SetActive(true);
		FadeInPanel(m_statPanel,0);
	}
	
	void StatToMain(){
		m_statPanel.SetActive(false);
		m_MainPanel.SetActive(true);
		FadeInPanel(m_MainPanel,0);
	}
	
	void FadeInPanel(GameObject panelObj,float waitTime){
		StartCoroutine( ExecuteFadeInPanel(panelObj,waitTime) );
	}
	
	IEnumerator ExecuteFadeInPanel(GameObject panelObj,float waitTime){
		UIPanel panel=panelObj.GetComponent<UIPanel>();
		// Alpha rises by the frame time after the wait, so a fade lasts about one second.
		panel.alpha=0;
		yield return new WaitForSeconds(waitTime);
		while(panel.alpha<1){
			panel.alpha+=Time.deltaTime;
			yield return 1;
		}
	}
	
	void ShowTapjoyOffer(){
		TapjoyPlugin.ShowOffers();
	}
	
	void OnApplicationFocus(bool focus) {
		// Does nothing until the offer service reports that it is connected.
		if (!TapjoyController.self.connected) return;

		// Points are requested again each time the application regains focus.
		if (focus) {
			// Get Tapjoy Connect Points
			TapjoyPlugin.GetTapPoints();
		}
	}
	
	
}

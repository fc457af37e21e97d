/*
 * Shown after a crash. It offers a paid revive for ten seconds and then switches to the run stats.
 * Each revive costs ten coins times the current revive count. Going back to the menu saves new
 * records before loading scene 0.
 */
using UnityEngine;

public class FailPanel : MonoBehaviour {
	
	public UILabel scoreLabel;
	public UILabel distanceLabel;
	public UILabel coinLabel;
	public UILabel resurrectCoinLabel;
	public GameObject resurrectWindow;
	public GameObject statsWindow;
	public UISlider resurrectSlide;
	
	private float resurrectTime;

	void OnEnable () {
		// Reset on every opening, so each failure gets a fresh ten seconds.
		resurrectTime=10f;
		resurrectWindow.SetActive(true);
		statsWindow.SetActive(false);
		
	}
	
	/// <summary>
	/// Labels are refreshed every frame while the panel is open; virtual so the timed-race fail
	/// panel can extend it.
	/// </summary>
	protected virtual void Update () {
		
		scoreLabel.text=""+Mathf.RoundToInt(MotorbikeSimu.self.m_Attribute.score);
		distanceLabel.text=""+Mathf.RoundToInt(MotorbikeSimu.self.m_Attribute.distance);
		coinLabel.text=""+Mathf.RoundToInt(MotorbikeSimu.self.m_Attribute.coin);
		// The shown price grows with each revive; for example, resurrectCount 2 shows 20.
		resurrectCoinLabel.text=""+MotorbikeSimu.self.m_Attribute.resurrectCount*10;
		
		resurrectTime-=Time.deltaTime;
		
		// Once the timer drops below zero, the offer gives way to the stats; for example, after
		// 10.02 s the timer reads -0.02.
		resurrectWindow.SetActive(resurrectTime>=0);
		statsWindow.SetActive(resurrectTime<0);
		
		// The fill falls from 1 to 0 across the ten seconds; for example, 4 s left gives 0.4.
		resurrectSlide.sliderValue=resurrectTime/10f;
		
	}

	protected virtual void BackToMainScene(){
		// Records only ever rise, and score and distance are truncated to int when stored.
		if(Data.self.MaxScore<MotorbikeSimu.self.m_Attribute.score){
			Data.self.MaxScore=(int)MotorbikeSimu.self.m_Attribute.score;
		}
		if(Data.self.MaxDistance<MotorbikeSimu.self.m_Attribute.distance){
			Data.self.MaxDistance=(int)MotorbikeSimu.self.m_Attribute.distance;
		}
		// The total grows by every run's truncated distance, whether or not it set a record.
		Data.self.TotalDistance+=(int)MotorbikeSimu.self.m_Attribute.distance;
		Application.LoadLevel(0);
	}
	
	private void Resurrect(){
		// Too few coins opens the money dialog and leaves the run failed.
		if(Data.self.CurrentCoin<MotorbikeSimu.self.m_Attribute.resurrectCount*10){
			MoreMoneyPanel.self.ShowDialog();
			return;
		}
		// The charge uses the count before it is raised, so each later revive costs ten more than
		// the one before.
		Data.self.CurrentCoin-=MotorbikeSimu.self.m_Attribute.resurrectCount*10;
		MotorbikeSimu.self.m_Attribute.resurrectCount++;
		MotorbikeSimu.self.Resurrect();
		RaceUIManager.self.Resurrect();
	}

}

/*
 * One level entry in the challenge list. It shows a play or unlock button by the saved unlock
 * state, the star for the saved medal, the best time and the price. Unlock spends coins, saves the
 * unlock and refreshes itself through OnEnable. Play stores the level and moves to character
 * selection.
 */
using UnityEngine;

public class MissionItem : MonoBehaviour {

	public int levelIndex;
	public int unlockPrice;
	public UILabel priceLabel;
	public UILabel bestTimeLabel;
	public GameObject playButton;
	public GameObject unlockButton;
	public GameObject goldStar;
	public GameObject silverStar;
	public GameObject bronzeStar;
	
	void OnEnable () {
		if(Data.self.GetLevelUnlocked(levelIndex)){
			playButton.SetActive(true);
			unlockButton.SetActive(false);
		}else{
			playButton.SetActive(false);
			unlockButton.SetActive(true);
		}
		
		int star=Data.self.GetLevelStar(levelIndex);
		// 3 shows gold, 2 silver and 1 bronze; any other value shows no star.
		goldStar.SetActive(star==3);
		silverStar.SetActive(star==2);
		bronzeStar.SetActive(star==1);
		
		bestTimeLabel.text=TimeToString(Data.self.GetLevelBestTime(levelIndex));
		priceLabel.text=""+unlockPrice;
		
	}

	/// <summary>
	/// Virtual so the in-race entry can restart the race instead.
	/// </summary>
	protected virtual void OnPlay(){
		if(Data.self.GetLevelUnlocked(levelIndex)){
			Data.self.CurrentChallenageLevel=levelIndex;
			UIManager.self.ChallengeToCharacter();
		}
	}
	
	void Unlock(){
		// Coins equal to the price are enough; for example, 500 coins and a price of 500 leave 0.
		if(Data.self.CurrentCoin>=unlockPrice){
			Data.self.CurrentCoin-=unlockPrice;
			Data.self.SetLevelUnlocked(levelIndex,true);
			FlurryUtil.LogEvent("unlock challenge level "+levelIndex);
			// Runs OnEnable again so the play button replaces the unlock button without reopening
			// the list.
			OnEnable();
		}else{
			MoreMoneyPanel.self.ShowDialog();
		}
	}
	
	private string TimeToString(float seconds){
		// A zero best time shows as dashes.
		if(seconds==0){
			return "--:--:--";
		}
		return string.Format("{0:D2}:{1:D2}:{2:D2}",
			(int)seconds/3600,(int)seconds%3600/60,(int)seconds%60);
	}
	
}

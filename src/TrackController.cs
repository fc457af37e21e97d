using UnityEngine;

/// <summary>
/// One track of the timed race: its medal limits and coins, and the time of the run on it.
/// </summary>
public class TrackController : MonoBehaviour {

	static public TrackController self;
	public float timeLimitGold;
	public float timeLimitSilver;
	public float timeLimitBronze;
	public int goldCoin;
	public int silverCoin;
	public int bronzeCoin;
	public float timeElapse;

	void Update(){
		if(MotorbikeSimu.self.m_GameState==GameState.running){
			timeElapse+=Time.deltaTime;
		}
	}

	/// <summary>
	/// 3 gold, 2 silver, 1 bronze, 0 past bronze, checked as the result panel checks them.
	/// </summary>
	int Star(){
		if(timeElapse<=timeLimitGold){
			return 3;
		}else if(timeElapse<=timeLimitSilver){
			return 2;
		}else if(timeElapse<=timeLimitBronze){
			return 1;
		}
		return 0;
	}

	public int WinCoin(){
		return new int[]{0,bronzeCoin,silverCoin,goldCoin}[Star()];
	}

	/// <summary>
	/// Pays the coins and keeps the level's higher star and lower best time.
	/// </summary>
	public void Award(){
		Data.self.CurrentCoin+=WinCoin();
		int level=Data.self.CurrentChallenageLevel;
		int star=Star();
		if(star==0){
			return;
		}
		if(star>Data.self.GetLevelStar(level)){
			Data.self.SetLevelStar(level,star);
		}
		float best=Data.self.GetLevelBestTime(level);
		if(best==0 || timeElapse<best){
			Data.self.SetLevelBestTime(level,timeElapse);
		}
	}
	
}

using UnityEngine;
using System.Runtime.CompilerServices;

/// <summary>
/// Saved game data, kept in PlayerPrefs under each member's name so that it lasts between starts.
/// </summary>
public class Data : MonoBehaviour {

	static public Data self;

	void Awake(){
		self=this;
	}

	public int CurrentCoin{ get{ return Get(); } set{ Set(value); } }
	public int MaxScore{ get{ return Get(); } set{ Set(value); } }
	public int MaxDistance{ get{ return Get(); } set{ Set(value); } }
	public int TotalDistance{ get{ return Get(); } set{ Set(value); } }
	public int DestroyCar{ get{ return Get(); } set{ Set(value); } }
	public int CurrentChallenageLevel{ get{ return Get(); } set{ Set(value); } }
	public int GameMode{ get{ return Get(); } set{ Set(value); } }
	public int CurrentCar{ get{ return Get(); } set{ Set(value); } }
	public int CurrentCharacter{ get{ return Get(); } set{ Set(value); } }
	/// <summary>
	/// Day of the year with no ads; 0, no day, until one is saved.
	/// </summary>
	public int RemoveAdDay{ get{ return Get(); } set{ Set(value); } }
	public float Volumn{ get{ return PlayerPrefs.GetFloat("Volumn",1); } set{ PlayerPrefs.SetFloat("Volumn",value); } }
	public bool IsFirstPlay{ get{ return PlayerPrefs.GetInt("IsFirstPlay",1)==1; } set{ PlayerPrefs.SetInt("IsFirstPlay",value?1:0); } }

	/// <summary>
	/// Level 0 is open from the start.
	/// </summary>
	public bool GetLevelUnlocked(int level){
		return level==0 || PlayerPrefs.GetInt("LevelUnlocked"+level)==1;
	}

	public void SetLevelUnlocked(int level,bool unlocked){
		PlayerPrefs.SetInt("LevelUnlocked"+level,unlocked?1:0);
	}

	/// <summary>
	/// 0 none, 1 bronze, 2 silver, 3 gold.
	/// </summary>
	public int GetLevelStar(int level){
		return PlayerPrefs.GetInt("LevelStar"+level);
	}

	public void SetLevelStar(int level,int star){
		PlayerPrefs.SetInt("LevelStar"+level,star);
	}

	/// <summary>
	/// Seconds, 0 for none.
	/// </summary>
	public float GetLevelBestTime(int level){
		return PlayerPrefs.GetFloat("LevelBestTime"+level);
	}

	public void SetLevelBestTime(int level,float seconds){
		PlayerPrefs.SetFloat("LevelBestTime"+level,seconds);
	}

	public bool GetCharacterUnlocked(int character){
		return PlayerPrefs.GetInt("CharacterUnlocked"+character)==1;
	}

	public void SetCharacterUnlocked(int character,bool unlocked){
		PlayerPrefs.SetInt("CharacterUnlocked"+character,unlocked?1:0);
	}

	int Get([CallerMemberName] string key=null){
		return PlayerPrefs.GetInt(key);
	}

	void Set(int value,[CallerMemberName] string key=null){
		PlayerPrefs.SetInt(key,value);
	}
	
}

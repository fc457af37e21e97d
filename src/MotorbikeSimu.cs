using UnityEngine;

public enum GameState {
	countdown,
	running,
	crashed,
	raceEnd
}

[System.Serializable]
public class MotorbikeAttribute {
	public float score;
	public float distance;
	public float coin;
	public float vital=100;
	public float maxVital=100;
	public float energy;
	public float maxEnergy=100;
	/// <summary>
	/// Revivals bought plus one: the next revival costs resurrectCount*10 coins.
	/// </summary>
	public int resurrectCount=1;
}

/// <summary>
/// The bike's state in a race; its physics and input are the engine's.
/// </summary>
public class MotorbikeSimu : MonoBehaviour {

	static public MotorbikeSimu self;
	public GameState m_GameState;
	public bool m_IsAccelerate;
	public MotorbikeAttribute m_Attribute=new MotorbikeAttribute();
	public CharacterUtils m_CharacterUtils;

	void Awake(){
		self=this;
	}

	void Start(){
		m_CharacterUtils.SetCarAndCharacter(Data.self.CurrentCar,Data.self.CurrentCharacter);
	}

	void Update(){
		// The run ends once when vital runs out.
		if(m_GameState==GameState.running && m_Attribute.vital<=0){
			m_GameState=GameState.crashed;
			RaceUIManager.self.RaceOver();
		}
	}

	public void Resurrect(){
		m_Attribute.vital=m_Attribute.maxVital;
	}
	
}

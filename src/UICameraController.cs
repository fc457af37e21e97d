using UnityEngine;

/// <summary>
/// Menu camera: plays the move that goes with each panel change.
/// </summary>
public class UICameraController : MonoBehaviour {

	static public UICameraController self;

	void Awake(){
		self=this;
	}

	public void MainToCharacter(){
		animation.Play("MainToCharacter");
	}

	public void CharacterToMain(){
		animation.Play("CharacterToMain");
	}

	public void CharacterToCar(){
		animation.Play("CharacterToCar");
	}

	public void CarToCharacter(){
		animation.Play("CarToCharacter");
	}
	
}

using UnityEngine;

/// <summary>
/// Rider choice: the unlock panel acts on the locked rider last clicked.
/// </summary>
public class CharacterPanel : MonoBehaviour {

	static public CharacterPanel self;
	public GameObject unlockPanel;
	public UILabel priceLabel;

	void Awake(){
		self=this;
	}

	void OnUnlock(){
		CharacterUnlock character=CharacterUnlock.self;
		if(Data.self.CurrentCoin>=character.price){
			Data.self.CurrentCoin-=character.price;
			Data.self.SetCharacterUnlocked(character.index,true);
			character.gameObject.SetActive(false);
			unlockPanel.SetActive(false);
		}else{
			MoreMoneyPanel.self.ShowDialog();
		}
	}

	void OnCancel(){
		unlockPanel.SetActive(false);
	}
	
}
